/*
 * Derives stock-level figures for devices from their outflow records (Behavior equal to "出库") and
 * their DeviceDetails settings. CalculateStorage divides a device's total outflow by 365 to get a
 * per-day rate, then reports a minimum and maximum stock through ref parameters. getOverLoadDevice
 * and getLowDevice scan every device and collect those whose current Num lies above 270 days of
 * outflow or below that same minimum. All three only read through the shared _dbSession.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using Device_Admin.IBll;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Device_Admin.Bll.Service
{
    class DeviceStatisticsService : BaseService, IDeviceStatisticsService
    {
        /// <summary>
        /// 计算最大库存与安全库存
        /// </summary>
        /// <param name="deviceID">设备ID</param>
        /// <param name="MaxStorage">最大库存</param>
        /// <param name="MinStorage">最小库存</param>
        public void CalculateStorage(int deviceID,ref double MaxStorage,ref double MinStorage)
        {
            // Only the first DeviceDetails row for the device is used. When there is none, or when
            // there are no outflow records, both ref values get fixed values and no calculation
            // runs.
            DeviceDetails deviceDetails = _dbSession.DeviceDetailsRepository.LoadEntities(p => p.DeviceID == deviceID).FirstOrDefault();
            if (deviceDetails == null)
            {
                MaxStorage = 9999999999999.0;
                MinStorage = -1;
                return;
            }
            // Only outflow records count as demand, as in the statistics methods below.
            List<DeviceInOut> deviceInOutList = _dbSession.DeviceInOutRepository.LoadEntities(o => o.DeviceID == deviceID && o.Behavior == "出库").ToList();
            if (deviceInOutList.Count == 0)
            {
                MaxStorage = 9999999999999.0;
                MinStorage = -1;
                return;
            }
            double sumDay=0;
            foreach (DeviceInOut temp in deviceInOutList)
            {
                // A record with a null Num counts as 0.
                sumDay += temp.Num ?? 0;
            }
            // For example, outflows totalling 730 give 730/365 = 2 per day. With Period 10 the
            // minimum is 10/2+1 = 6, and with Amount 4 the maximum is 6+4 = 10. Both results are
            // rounded to two decimals.
            double MinCalculate = deviceDetails.Period.Value / (sumDay /365.0)+1;//满足周期需求计算的最小库存
            double MaxCalculate = MinCalculate + deviceDetails.Amount.Value;
            MaxStorage = Math.Round(MaxCalculate,2);
            MinStorage = Math.Round(MinCalculate,2);
        }
        /// <summary>
        /// 读取库存过大的设备
        /// </summary>
        public Result<List<Device>, int> getOverLoadDevice()
        {
            Result<List<Device>, int> reResult = new Result<List<Device>, int>();
            // Each device triggers its own outflow query, so the number of queries grows with the
            // number of devices.
            List<Device> tLst = _dbSession.DeviceRepository.LoadEntities(o => { return true; }).ToList();
            List<Device> tempList = new List<Device>();
            foreach (Device l in tLst)
            {
                List<DeviceInOut> deviceInOutList = _dbSession.DeviceInOutRepository.LoadEntities(p => p.DeviceID == l.ID && p.Behavior == "出库").ToList();
                // Devices with no outflow records are skipped, so they never appear in the result.
                if (deviceInOutList.Count == 0)
                {
                    continue;
                }
                double sumDay=0;
                foreach(DeviceInOut temp in deviceInOutList)
                {
                    sumDay += temp.Num ?? 0; 
                }
                // Duration is current stock divided by daily outflow. For example, Num 600 with
                // 730 units out gives 600/2 = 300 days, which exceeds 270 and marks the device.
                double Duration = (l.Num ?? 0) / (sumDay / 365.0);//库存可以维持的周期
                // More than 270 days of stock counts as overload. A null Num counts as 0.
                if (Duration > 270)
                {
                    tempList.Add(l);
                }
            }
            reResult.Data = tempList;
            reResult.Succeed = true; 
            return reResult;
        }
        /// <summary>
        /// 读取库存过少的设备
        /// </summary>
        public Result<List<Device>, int> getLowDevice()
        {
            Result<List<Device>, int> reResult = new Result<List<Device>, int>();
            List<Device> tLst = _dbSession.DeviceRepository.LoadEntities(o => { return true; }).ToList();
            List<Device> tempList = new List<Device>();
            foreach (Device l in tLst)
            {
                List<DeviceInOut> deviceInOutList = _dbSession.DeviceInOutRepository.LoadEntities(p => p.DeviceID == l.ID && p.Behavior == "出库").ToList();
                DeviceDetails deviceDetails = _dbSession.DeviceDetailsRepository.LoadEntities(p => p.DeviceID == l.ID).FirstOrDefault();
                // A device is judged only when it has both outflow records and a DeviceDetails
                // row. Any other device is skipped and never reported as low.
                if (deviceInOutList.Count == 0 || deviceDetails==null)
                {
                    continue;
                }
                double sumDay = 0;
                foreach (DeviceInOut temp in deviceInOutList)
                {
                    sumDay += temp.Num ?? 0;
                }
                // This is the same minimum formula as CalculateStorage, from the same outflow
                // records.
                double MinCalculate = deviceDetails.Period.Value/ (sumDay / 365.0)+1;
                // Num is nullable, so a device with a null Num compares false here and is not
                // listed. A device with Num 5 against a minimum of 6 is listed.
                if (l.Num < MinCalculate)
                {
                    tempList.Add(l);
                }
            }
            reResult.Data = tempList;
            reResult.Succeed = true;
            return reResult;

        }
    }
}
