/*
 * Gives DevicePlace the generic data-access contract, adding nothing.
 */
using Device_Admin.EFModel;
using Device_Admin.IDAL.Core;

namespace Device_Admin.IDAL
{
    public interface IDevicePlaceDAL : IBaseDAL<DevicePlace>
    {
    }
}
