/*
 * Base for the service tests. It builds the schema once per run, gives each test a fresh shared
 * context on emptied tables, and offers helpers that add devices, movements and batch/cycle
 * records through ServiceFactory. Each helper fails the test at once if the service refuses, so a
 * test body only asserts its own subject.
 */
using Device_Admin.Bll;
using Device_Admin.DAL.Core;
using Device_Admin.EFModel;
using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Device_Admin.Tests
{
    /// <summary>
    /// Every test starts on empty tables of a SQLite file made once per run from DeviceAdmin.sql,
    /// with a new context; stored values are read back through a context of their own.
    /// </summary>
    public abstract class DatabaseTest
    {
        /// <summary>
        /// Raised by every AddDevice call and never reset, so each device made here gets a distinct
        /// SeriesID; the service refuses a repeated one.
        /// </summary>
        private static int seriesID;

        static DatabaseTest()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceAdmin.db"));
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceAdmin.sql"));
            EFContextFactory.GetCurrentDbContext().Database.ExecuteSqlCommand(schema);
        }

        protected DatabaseTest()
        {
            // Freeing the slot makes the next GetCurrentDbContext build a new context, so entities
            // tracked by an earlier test do not carry over.
            CallContext.FreeNamedDataSlot("DbContext");
            // The tables holding a DeviceID are emptied before Device, and DevicePlace goes last.
            EFContextFactory.GetCurrentDbContext().Database.ExecuteSqlCommand(
                "DELETE FROM DeviceInOut; DELETE FROM DeviceDetails; DELETE FROM Device; DELETE FROM DevicePlace;");
        }

        protected static DeviceAdminEntities Stored()
        {
            return new DeviceAdminEntities();
        }

        protected static Device AddDevice(string name, int? num)
        {
            // Mode and Brand are derived from the name (水泵 gives 水泵-M and 水泵-B), so devices with
            // different names never clash; callers then rely on the add having filled device.ID.
            Device device = new Device { Name = name, Mode = name + "-M", Brand = name + "-B", Num = num, SeriesID = ++seriesID };
            Assert.True(ServiceFactory.DeviceDeal.AddDevice(device).Succeed);
            return device;
        }

        protected static DeviceInOut Move(Device device, string behavior, int? num, string dTime = "2026-01-01")
        {
            DeviceInOut deviceInOut = new DeviceInOut { DeviceID = device.ID, Behavior = behavior, Num = num, DTime = dTime };
            Assert.True(ServiceFactory.DeviceInOutDeal.addDeviceInOutInfo(deviceInOut).Succeed);
            return deviceInOut;
        }

        protected static DeviceDetails AddDetails(Device device, int period, int amount)
        {
            DeviceDetails details = new DeviceDetails { DeviceID = device.ID, Period = period, Amount = amount };
            Assert.True(ServiceFactory.DeviceDetailsDeal.addDeviceDetails(details).Succeed);
            return details;
        }
    }
}
