/*
 * Checks the stock statistics against the database. It covers the limits CalculateStorage computes
 * and the sentinel values it gives when a device lacks a batch/cycle record or stock-outs. It also
 * covers which devices the over-stock and under-stock lists include, and the distinct stock-out
 * years that BaseService collects.
 */
using Device_Admin.Bll;
using Device_Admin.EFModel;
using System.Linq;
using Xunit;

namespace Device_Admin.Tests
{
    public class DeviceStatisticsServiceTests : DatabaseTest
    {
        [Fact]
        public void CalculateStorageCountsOnlyStockOuts()
        {
            Device pump = AddDevice("水泵", 100);
            AddDetails(pump, 30, 10);
            Move(pump, "入库", 20);
            Move(pump, "出库", 50);
            Move(pump, "出库", 23);
            Move(pump, "出库", null);

            double max = 0, min = 0;
            ServiceFactory.DeviceStatisticsDeal.CalculateStorage(pump.ID, ref max, ref min);

            // The expected limits of 161 and 151 lie 10 apart, the Amount. As the test's name
            // states, only the 73 stocked out (50 + 23) feed them, and neither the stock-in of 20
            // nor the null stock-out does.
            Assert.Equal(new[] { 161.0, 151.0 }, new[] { max, min });
        }

        [Fact]
        public void CalculateStorageGivesSentinelWithoutDetailsOrStockOuts()
        {
            Device noDetails = AddDevice("水泵", 100);
            Move(noDetails, "出库", 73);
            Device stockInOnly = AddDevice("阀门", 100);
            AddDetails(stockInOnly, 30, 10);
            Move(stockInOnly, "入库", 20);

            foreach (Device device in new[] { noDetails, stockInOnly })
            {
                double max = 0, min = 0;
                ServiceFactory.DeviceStatisticsDeal.CalculateStorage(device.ID, ref max, ref min);
                // Either gap, no batch/cycle record or no stock-out, gives max 9999999999999 and
                // min -1 instead of an error.
                Assert.Equal(new[] { 9999999999999.0, -1 }, new[] { max, min });
            }
        }

        [Fact]
        public void GetOverLoadDeviceListsMoreThan270DaysOfStockAndSkipsDevicesWithoutStockOuts()
        {
            // Stocks end at 600 and 100 after 365 stocked out from each, and only the 600 counts
            // as over. The 1010-unit device with no stock-out is skipped, and so is the device
            // whose Num becomes null.
            Device over = AddDevice("水泵", 965);
            Move(over, "出库", 365);
            Device normal = AddDevice("阀门", 465);
            Move(normal, "出库", 365);
            Device noStockOut = AddDevice("电机", 1000);
            Move(noStockOut, "入库", 10);
            Move(normal, "出库", null);
            Device unset = AddDevice("开关", 10);
            Move(unset, "出库", 1);
            // unset is still the object the add filled in, so changing Num and updating stores a
            // null stock.
            unset.Num = null;
            Assert.True(ServiceFactory.DeviceDeal.updateDevice(unset).Succeed);

            Assert.Equal(new[] { over.ID }, ServiceFactory.DeviceStatisticsDeal.getOverLoadDevice().Data.Select(o => o.ID));
        }

        [Fact]
        public void GetLowDeviceListsNumBelowMinimumAndSkipsDevicesWithoutStockOutsOrDetails()
        {
            Device low = AddDevice("水泵", 100);
            AddDetails(low, 30, 10);
            Move(low, "出库", 73);
            Device enough = AddDevice("阀门", 300);
            AddDetails(enough, 30, 10);
            Move(enough, "出库", 73);
            Device noStockOut = AddDevice("电机", 0);
            AddDetails(noStockOut, 30, 10);
            Device noDetails = AddDevice("开关", 1);
            Move(noDetails, "出库", 1);
            Move(low, "出库", null);

            // With equal batch/cycle records and 73 stocked out each, the stocks end at 27 and 227
            // and only 27 is low. The Num 0 device with no stock-outs and the device with no
            // batch/cycle record are not listed.
            Assert.Equal(new[] { low.ID }, ServiceFactory.DeviceStatisticsDeal.getLowDevice().Data.Select(o => o.ID));
        }

        [Fact]
        public void GetAllExportYearsGivesDistinctStockOutYearsInFirstSeenOrder()
        {
            Device pump = AddDevice("水泵", 100);
            Move(pump, "出库", 1, "2025-03-01");
            Move(pump, "入库", 1, "2023-01-01");
            Move(pump, "出库", 1, "2024-05-01");
            Move(pump, "出库", 1, "2025-07-01");

            // The year seen only on a stock-in is left out, and the year of the first stock-out
            // leads although it is the later year, appearing once despite two stock-outs.
            Assert.Equal(new[] { "2025", "2024" }, BaseService.getAllExportYears());
        }
    }
}
