/*
 * Declares recording stock movements, deleting them by id, and listing them all or for one device,
 * either every movement or stock-outs only; device ids arrive as strings.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Collections.Generic;

namespace Device_Admin.IBll
{
    public interface IDeviceInOutService
    {
        Result<int, int> addDeviceInOutInfo(DeviceInOut deviceInOut);
        Result<int, int> deleteDeviceInOut(int[] deviceInOutIDs);
        Result<List<DeviceInOut>, int> getDeviceInOut(string id);
        Result<List<DeviceInOut>, int> getDeviceInOut();
        Result<List<DeviceInOut>, int> getDeviceOut(string id);
        Result<List<DeviceInOut>, int> getDeviceOut();
    }
}
