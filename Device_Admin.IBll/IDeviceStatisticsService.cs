/*
 * Declares the stock-limit work: one call writes a device's upper and lower limits into its ref
 * arguments, the others list over- and under-stocked devices.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Collections.Generic;

namespace Device_Admin.IBll
{
    public interface IDeviceStatisticsService
    {
        void CalculateStorage(int deviceID, ref double MaxStorage, ref double MinStorage);
        Result<List<Device>, int> getOverLoadDevice();
        Result<List<Device>, int> getLowDevice();
    }
}
