/*
 * Checks the batch/cycle service against the database. It covers the rule of one record per
 * device, listing all records or one device's, updating by id and deleting, together with the
 * messages returned when a record is duplicated or missing.
 */
using Device_Admin.Bll;
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Linq;
using Xunit;

namespace Device_Admin.Tests
{
    public class DeviceDetailsServiceTests : DatabaseTest
    {
        [Fact]
        public void AddDeviceDetailsStoresOneRecordAndRefusesASecond()
        {
            Device pump = AddDevice("水泵", 10);
            AddDetails(pump, 30, 10);

            // A second add for the same device must fail, even with different values, and the
            // stored record must keep its Period of 30.
            Result<int, int> second = ServiceFactory.DeviceDetailsDeal.addDeviceDetails(new DeviceDetails { DeviceID = pump.ID, Period = 60, Amount = 5 });

            Assert.False(second.Succeed);
            Assert.Equal("该设备的批量和周期信息已添加，请查看修改记录！", second.Error.Msg);
            Assert.Equal(30, Stored().DeviceDetails.Single(o => o.DeviceID == pump.ID).Period);
        }

        [Fact]
        public void GetDeviceDetailsAllAndByDevice()
        {
            Device pump = AddDevice("水泵", 10);
            Device valve = AddDevice("阀门", 10);
            AddDetails(pump, 30, 10);
            AddDetails(valve, 60, 5);

            Assert.Equal(2, ServiceFactory.DeviceDetailsDeal.getDeviceDetails().Data.Count);
            Assert.Equal(60, ServiceFactory.DeviceDetailsDeal.getDeviceDetails(valve.ID).Data.Single().Period);
        }

        [Fact]
        public void UpdateDeviceDetailsSavesByIdAndFailsForUnknownId()
        {
            Device pump = AddDevice("水泵", 10);
            DeviceDetails details = AddDetails(pump, 30, 10);

            // The update gets a new, untracked object that carries only the id; its Period and
            // Amount must still reach the stored row.
            Assert.True(ServiceFactory.DeviceDetailsDeal.updateDeviceDetails(new DeviceDetails { id = details.id, DeviceID = pump.ID, Period = 45, Amount = 20 }).Succeed);
            // After the tables are emptied only one record exists, so id + 1 names nothing.
            Result<int, int> unknown = ServiceFactory.DeviceDetailsDeal.updateDeviceDetails(new DeviceDetails { id = details.id + 1, Period = 1 });

            DeviceDetails stored = Stored().DeviceDetails.Find(details.id);
            Assert.Equal(new int?[] { 45, 20 }, new[] { stored.Period, stored.Amount });
            Assert.False(unknown.Succeed);
            // An unknown id on update yields this wording, while deleting a missing id yields
            // 读取的数据没有找到.
            Assert.Equal("记录不存在，或者被删除!", unknown.Error.Msg);
        }

        [Fact]
        public void DeleteDeviceDetailsRemovesTheRecordAndThenFindsNothing()
        {
            Device pump = AddDevice("水泵", 10);
            DeviceDetails details = AddDetails(pump, 30, 10);

            Assert.True(ServiceFactory.DeviceDetailsDeal.deleteDeviceDetails(new[] { details.id }).Succeed);

            Assert.Empty(Stored().DeviceDetails);
            // Deleting an id that is already gone fails rather than quietly succeeding.
            Result<int, int> again = ServiceFactory.DeviceDetailsDeal.deleteDeviceDetails(new[] { details.id });
            Assert.False(again.Succeed);
            Assert.Equal("读取的数据没有找到", again.Error.Msg);
        }
    }
}
