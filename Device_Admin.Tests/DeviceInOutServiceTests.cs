/*
 * Checks stock movements against the database. It covers how each stock-in or stock-out changes
 * the device's Num and which movements are refused, leaving nothing stored. It also covers listing
 * movements per device or as stock-outs only, and deleting them by id.
 */
using Device_Admin.Bll;
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Linq;
using Xunit;

namespace Device_Admin.Tests
{
    public class DeviceInOutServiceTests : DatabaseTest
    {
        [Fact]
        public void StockInRaisesAndStockOutLowersNum()
        {
            Device pump = AddDevice("水泵", 10);

            // Num goes 10, then 15, then 3; the stock-out with a null Num is still recorded but
            // leaves 3.
            Move(pump, "入库", 5);
            Move(pump, "出库", 12);
            Move(pump, "出库", null);
            // A device whose Num is null takes a stock-in as if starting from 0, so it ends at 4.
            Device unset = AddDevice("阀门", null);
            Move(unset, "入库", 4);

            DeviceAdminEntities stored = Stored();
            Assert.Equal(3, stored.Device.Find(pump.ID).Num);
            Assert.Equal(4, stored.Device.Find(unset.ID).Num);
            // All four movements are stored, the null-quantity one included, and they come back in
            // insertion order.
            Assert.Equal(new[] { "入库", "出库", "出库", "入库" }, stored.DeviceInOut.Select(o => o.Behavior));
        }

        [Fact]
        public void StockOutBeyondStockAndUnknownDeviceAreRefused()
        {
            Device pump = AddDevice("水泵", 10);

            // 11 is more than the 10 in stock; further on, a device with a null Num counts as
            // having none.
            Result<int, int> tooMany = ServiceFactory.DeviceInOutDeal.addDeviceInOutInfo(new DeviceInOut { DeviceID = pump.ID, Behavior = "出库", Num = 11, DTime = "2026-01-01" });
            // pump.ID + 1 names no device on the emptied tables, so even a stock-in is refused.
            Result<int, int> unknown = ServiceFactory.DeviceInOutDeal.addDeviceInOutInfo(new DeviceInOut { DeviceID = pump.ID + 1, Behavior = "入库", Num = 1, DTime = "2026-01-01" });
            Device unset = AddDevice("阀门", null);
            Result<int, int> noStock = ServiceFactory.DeviceInOutDeal.addDeviceInOutInfo(new DeviceInOut { DeviceID = unset.ID, Behavior = "出库", Num = 1, DTime = "2026-01-01" });

            Assert.False(tooMany.Succeed);
            Assert.Equal("库存不足！", tooMany.Error.Msg);
            Assert.Equal("库存不足！", noStock.Error.Msg);
            Assert.False(unknown.Succeed);
            Assert.Equal("记录不存在，或者被删除!", unknown.Error.Msg);
            DeviceAdminEntities stored = Stored();
            // Refused movements change no Num and leave no DeviceInOut row behind.
            Assert.Equal(10, stored.Device.Find(pump.ID).Num);
            Assert.Empty(stored.DeviceInOut);
        }

        /// <summary>
        /// Two of the three movements belong to the returned pump, so the per-device and
        /// whole-table listings give different counts.
        /// </summary>
        private static Device AddPumpAndValveMovements()
        {
            Device pump = AddDevice("水泵", 10);
            Device valve = AddDevice("阀门", 10);
            Move(pump, "入库", 1);
            Move(pump, "出库", 2);
            Move(valve, "出库", 3);
            return pump;
        }

        [Fact]
        public void GetDeviceInOutByDeviceAndAll()
        {
            Device pump = AddPumpAndValveMovements();

            // The device id is passed in its string form, and the movements keep insertion order.
            Assert.Equal(new int?[] { 1, 2 }, ServiceFactory.DeviceInOutDeal.getDeviceInOut(pump.ID.ToString()).Data.Select(o => o.Num));
            Assert.Equal(3, ServiceFactory.DeviceInOutDeal.getDeviceInOut().Data.Count);
        }

        [Fact]
        public void GetDeviceOutTakesOnlyStockOuts()
        {
            Device pump = AddPumpAndValveMovements();

            Assert.Equal(new int?[] { 2 }, ServiceFactory.DeviceInOutDeal.getDeviceOut(pump.ID.ToString()).Data.Select(o => o.Num));
            // Only stock-outs come back: pump's 2 alone, then 2 and 3 across both devices.
            Assert.Equal(new int?[] { 2, 3 }, ServiceFactory.DeviceInOutDeal.getDeviceOut().Data.Select(o => o.Num));
        }

        [Fact]
        public void DeleteDeviceInOutRemovesTheRecordsAndThenFindsNothing()
        {
            Device pump = AddDevice("水泵", 10);
            DeviceInOut first = Move(pump, "入库", 1);
            DeviceInOut second = Move(pump, "出库", 2);

            Assert.True(ServiceFactory.DeviceInOutDeal.deleteDeviceInOut(new[] { first.id }).Succeed);

            Assert.Equal(new[] { second.id }, Stored().DeviceInOut.Select(o => o.id));
            // The same id deleted twice fails the second time with the not-found message.
            Result<int, int> again = ServiceFactory.DeviceInOutDeal.deleteDeviceInOut(new[] { first.id });
            Assert.False(again.Succeed);
            Assert.Equal("读取的数据没有找到", again.Error.Msg);
        }
    }
}
