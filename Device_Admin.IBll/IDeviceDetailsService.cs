/*
 * Declares the batch/cycle service (Period, Amount per device): add, list all or by device,
 * update, and delete by ids, each answering with a Result.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Collections.Generic;

namespace Device_Admin.IBll
{
    public interface IDeviceDetailsService
    {
        Result<int, int> addDeviceDetails(DeviceDetails deviceDetails);
        Result<List<DeviceDetails>, int> getDeviceDetails();
        Result<List<DeviceDetails>, int> getDeviceDetails(int deviceID);
        Result<int, int> updateDeviceDetails(DeviceDetails deviceDetails);
        Result<int, int> deleteDeviceDetails(int[] devicetailsIDs);
    }
}
