/*
 * Runs one sample session: it adds a storage place and two devices, records stock movements and
 * one batch/cycle record, then prints each device's stock with its computed upper and lower
 * limits, followed by the under-stocked and over-stocked lists. The steps must run in this order,
 * since each movement and the batch/cycle record refer to a device's ID.
 */
using Device_Admin.Bll;
using Device_Admin.EFModel;
using System;

namespace Device_Admin.Example
{
    /// <summary>
    /// 示例：只通过ServiceFactory存取设备、出入库、批量周期信息并读取库存统计
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("添加安置地: " + ServiceFactory.DeviceDeal.AddDevicePlace(new DevicePlace { PNumber = "A-01", PName = "一号仓库" }).Succeed);
            // The pump starts at 0, so the stock-in of 100 and the stock-out of 73 below leave it
            // at 27.
            Device pump = new Device { Name = "水泵", Mode = "QW-50", Brand = "南方", Num = 0, Price = 1200m, PlaceNumber = "A-01", SeriesID = 1001 };
            Device valve = new Device { Name = "阀门", Mode = "DN80", Brand = "北方", Num = 500, Price = 80m, PlaceNumber = "A-01", SeriesID = 1002 };
            // The movements below read pump.ID and valve.ID, so both adds must come first and fill
            // those IDs in.
            Console.WriteLine("添加设备: " + ServiceFactory.DeviceDeal.AddDevice(pump).Succeed + " " + ServiceFactory.DeviceDeal.AddDevice(valve).Succeed);

            Console.WriteLine("入库: " + ServiceFactory.DeviceInOutDeal.addDeviceInOutInfo(new DeviceInOut { DeviceID = pump.ID, Behavior = "入库", Num = 100, DTime = "2026-01-05" }).Succeed);
            Console.WriteLine("出库: " + ServiceFactory.DeviceInOutDeal.addDeviceInOutInfo(new DeviceInOut { DeviceID = pump.ID, Behavior = "出库", Num = 73, DTime = "2026-03-10" }).Succeed);
            // The valve has 500 in stock, so this stock-out of 100 is allowed and leaves 400.
            Console.WriteLine("出库: " + ServiceFactory.DeviceInOutDeal.addDeviceInOutInfo(new DeviceInOut { DeviceID = valve.ID, Behavior = "出库", Num = 100, DTime = "2026-04-01" }).Succeed);
            Console.WriteLine("批量周期: " + ServiceFactory.DeviceDetailsDeal.addDeviceDetails(new DeviceDetails { DeviceID = pump.ID, Period = 30, Amount = 10 }).Succeed);

            foreach (Device device in ServiceFactory.DeviceDeal.getDevice().Data)
            {
                // CalculateStorage overwrites both values through ref; a device with no
                // batch/cycle record or no stock-outs gets 9999999999999 and -1.
                double max = 0, min = 0;
                ServiceFactory.DeviceStatisticsDeal.CalculateStorage(device.ID, ref max, ref min);
                Console.WriteLine("{0} {1} {2} 库存 {3} 最大库存 {4} 安全库存 {5}", device.ID, device.Name, device.Mode, device.Num, max, min);
            }
            foreach (Device device in ServiceFactory.DeviceStatisticsDeal.getLowDevice().Data)
                Console.WriteLine("库存过少: " + device.Name);
            foreach (Device device in ServiceFactory.DeviceStatisticsDeal.getOverLoadDevice().Data)
                Console.WriteLine("库存过大: " + device.Name);
        }
    }
}
