/*
 * Groups one data-access object per entity with a single SaveChanges that commits what they have
 * staged.
 */
namespace Device_Admin.IDAL
{
    public interface IDbSession
    {
        IDeviceDAL DeviceRepository { get; }
        IDevicePlaceDAL DevicePlaceRepository { get; }
        IDeviceInOutDAL DeviceInOutRepository { get; }
        IDeviceDetailsDAL DeviceDetailsRepository { get; }

        int SaveChanges();
    }
}
