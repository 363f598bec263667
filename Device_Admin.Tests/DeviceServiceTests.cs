/*
 * Checks the device service against the database: adding with its uniqueness rules, listing,
 * fetching one, searching, updating, and deleting a device along with its dependent records. It
 * also checks adding and listing storage places.
 */
using Device_Admin.Bll;
using Device_Admin.Common;
using Device_Admin.EFModel;
using System.Linq;
using Xunit;

namespace Device_Admin.Tests
{
    public class DeviceServiceTests : DatabaseTest
    {
        [Fact]
        public void AddDeviceStoresItAndGetDeviceListsAll()
        {
            Device pump = AddDevice("水泵", 5);
            AddDevice("阀门", 8);

            Assert.Equal("水泵", Stored().Device.Find(pump.ID).Name);
            // The names are compared as a sequence, so the list must come back in insertion order.
            Assert.Equal(new[] { "水泵", "阀门" }, ServiceFactory.DeviceDeal.getDevice().Data.Select(o => o.Name));
        }

        [Fact]
        public void AddDeviceRefusesSameNameAndModeOrSameSeriesID()
        {
            Device pump = AddDevice("水泵", 5);

            // Name and Mode together, or SeriesID alone, must be new; the same Name with a
            // different Mode is accepted, which leaves two devices.
            Result<int, int> sameNameAndMode = ServiceFactory.DeviceDeal.AddDevice(new Device { Name = "水泵", Mode = pump.Mode, SeriesID = 900 });
            Result<int, int> sameSeriesID = ServiceFactory.DeviceDeal.AddDevice(new Device { Name = "阀门", Mode = "DN80", SeriesID = pump.SeriesID });
            Result<int, int> sameNameOnly = ServiceFactory.DeviceDeal.AddDevice(new Device { Name = "水泵", Mode = "QW-80", SeriesID = 901 });

            Assert.False(sameNameAndMode.Succeed);
            Assert.Equal("添加信息失败.<br/>名称和型号不能同时相同或者订货号相同", sameNameAndMode.Error.Msg);
            Assert.False(sameSeriesID.Succeed);
            Assert.True(sameNameOnly.Succeed);
            Assert.Equal(2, Stored().Device.Count());
        }

        [Fact]
        public void GetOneDeviceFindsByIdAndGivesNullForUnknownId()
        {
            Device pump = AddDevice("水泵", 5);

            Assert.Equal("水泵", ServiceFactory.DeviceDeal.getOneDevice(pump.ID).Data.Name);
            // An unknown id is not a failure here: Succeed stays true and Data is null.
            Result<Device, int> unknown = ServiceFactory.DeviceDeal.getOneDevice(pump.ID + 1);
            Assert.True(unknown.Succeed);
            Assert.Null(unknown.Data);
        }

        [Fact]
        public void GetDeviceByParamMatchesNameModeOrBrand()
        {
            // These adds skip the helper so Mode and Brand can be chosen; their results are not
            // checked.
            ServiceFactory.DeviceDeal.AddDevice(new Device { Name = "水泵", Mode = "QW-50", Brand = "南方", SeriesID = 1 });
            ServiceFactory.DeviceDeal.AddDevice(new Device { Name = "阀门", Mode = "DN80", Brand = "北方", SeriesID = 2 });

            // One search string is matched as a substring of Name (泵), Mode (DN) or Brand (北); a
            // miss gives an empty Data list.
            Assert.Equal("水泵", ServiceFactory.DeviceDeal.getDevice("泵").Data.Single().Name);
            Assert.Equal("阀门", ServiceFactory.DeviceDeal.getDevice("DN").Data.Single().Name);
            Assert.Equal("阀门", ServiceFactory.DeviceDeal.getDevice("北").Data.Single().Name);
            Assert.Empty(ServiceFactory.DeviceDeal.getDevice("电机").Data);
        }

        [Fact]
        public void UpdateDeviceSavesTheCopiedFieldsAndRefusesUnknownId()
        {
            Device pump = AddDevice("水泵", 5);

            // A fresh, untracked object carrying pump.ID; each of its seven fields must end up on
            // the stored row.
            Device changed = new Device { ID = pump.ID, Name = "水泵二", Mode = "QW-80", Brand = "东方", Num = 9, Price = 12.5m, PlaceNumber = "B-02", SeriesID = 77 };
            Assert.True(ServiceFactory.DeviceDeal.updateDevice(changed).Succeed);

            Device stored = Stored().Device.Find(pump.ID);
            Assert.Equal(new object[] { "水泵二", "QW-80", "东方", 9, 12.5m, "B-02", 77.0 },
                new object[] { stored.Name, stored.Mode, stored.Brand, stored.Num, stored.Price, stored.PlaceNumber, stored.SeriesID });
            // An unknown id on update reports 读取的数据没有找到, which differs from the wording of the
            // batch/cycle update.
            Result<int, int> unknown = ServiceFactory.DeviceDeal.updateDevice(new Device { ID = pump.ID + 1, Name = "阀门" });
            Assert.False(unknown.Succeed);
            Assert.Equal("读取的数据没有找到", unknown.Error.Msg);
        }

        [Fact]
        public void DeleteDeviceRemovesItsDetailsAndMovementsAndThenFindsNothing()
        {
            Device pump = AddDevice("水泵", 5);
            Device valve = AddDevice("阀门", 8);
            Move(pump, "出库", 2);
            AddDetails(pump, 30, 10);
            Move(valve, "入库", 1);

            // Deleting pump must also remove its stock-out and its batch/cycle record, while valve
            // and its stock-in stay.
            Assert.True(ServiceFactory.DeviceDeal.deleteDevice(new[] { pump.ID }).Succeed);

            DeviceAdminEntities stored = Stored();
            Assert.Equal(new[] { valve.ID }, stored.Device.Select(o => o.ID));
            Assert.Empty(stored.DeviceDetails);
            Assert.Equal(valve.ID, stored.DeviceInOut.Single().DeviceID);
            // Deleting the same id again fails with the not-found message.
            Result<int, int> again = ServiceFactory.DeviceDeal.deleteDevice(new[] { pump.ID });
            Assert.False(again.Succeed);
            Assert.Equal("读取的数据没有找到", again.Error.Msg);
        }

        [Fact]
        public void AddDevicePlaceThenGetDevicePlace()
        {
            // The place is read back both through the service and straight from the database.
            Assert.True(ServiceFactory.DeviceDeal.AddDevicePlace(new DevicePlace { PNumber = "A-01", PName = "一号仓库" }).Succeed);

            DevicePlace place = ServiceFactory.DeviceDeal.getDevicePlace().Data.Single();
            Assert.Equal("一号仓库", place.PName);
            Assert.Equal("A-01", Stored().DevicePlace.Single().PNumber);
        }
    }
}
