/*
 * Declares device upkeep (add, list all or by a search string, fetch one, update, delete by ids),
 * plus adding and listing storage places, all answering with Result values.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Collections.Generic;

namespace Device_Admin.IBll
{
    public interface IDeviceService
    {
        Result<int, int> AddDevice(Device device);
        Result<List<Device>, int> getDevice();
        Result<Device, int> getOneDevice(int id);
        Result<List<Device>, int> getDevice(string param);
        Result<int, int> updateDevice(Device device);
        Result<int, int> deleteDevice(int[] deviceIDs);
        Result<int, int> AddDevicePlace(DevicePlace devicePlace);
        Result<List<DevicePlace>, int> getDevicePlace();
    }
}
