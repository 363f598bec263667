/*
 * Binds the generic data access to Device, adding no members.
 */
using Device_Admin.DAL.Core;
using Device_Admin.EFModel;
using Device_Admin.IDAL;

namespace Device_Admin.DAL
{
    public class DeviceDAL : BaseDAL<Device>, IDeviceDAL
    {
    }
}
