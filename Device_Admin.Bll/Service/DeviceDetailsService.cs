/*
 * Manages the batch-and-period detail rows for devices through the session inherited from
 * BaseService. Each write method stages its changes on the repository and then calls SaveChanges
 * once. Any exception from that call becomes an error message in Result, and Succeed is set to
 * true only after the call returns. Reads wrap the loaded list in a Result that reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Device_Admin.IBll;
using Device_Admin.Common;
using Device_Admin.EFModel;

namespace Device_Admin.Bll.Service
{
    class DeviceDetailsService:BaseService, IDeviceDetailsService
    {
        /// <summary>
        /// 设备详情新增
        /// </summary>
        /// <param name="deviceDetails"></param>
        /// <returns></returns>
        public Result<int, int> addDeviceDetails(DeviceDetails deviceDetails)
        {
            Result<int, int> result = new Result<int, int>();
            // The lookup is by DeviceID, not by id, so this path allows at most one detail row per
            // device. A second add for the same device is refused before anything is staged.
            DeviceDetails dbDeviceDetail = _dbSession.DeviceDetailsRepository.LoadEntities(o => o.DeviceID == deviceDetails.DeviceID).FirstOrDefault();
             
            if (dbDeviceDetail!=null)
            {
                result.Error.Msg = "该设备的批量和周期信息已添加，请查看修改记录！";
                result.Error.InnerErrorMsg = "权限不足";
                return result;
            }
            
            _dbSession.DeviceDetailsRepository.AddEntities(deviceDetails);
           
            // If saving throws, the entity has already been passed to AddEntities, and the method
            // returns the exception text in InnerErrorMsg.
            try
            {
                _dbSession.SaveChanges();
            }
            catch (Exception ex)
            {
                result.Error.Msg = "添加信息失败";
                result.Error.InnerErrorMsg = ex.ToString();
                return result;
            }
            result.Succeed = true;
            return result;
        }
        /// <summary>
        /// 设备详情查询(全部)
        /// </summary>
        /// <returns></returns>
        public Result<List<DeviceDetails>, int> getDeviceDetails()
        {
            Result<List<DeviceDetails>, int> result = new Result<List<DeviceDetails>, int>();
            // The predicate accepts every row, so this returns the whole table.
            List<DeviceDetails> List = _dbSession.DeviceDetailsRepository.LoadEntities(o =>
            {
                return true;
            }).ToList();
            if (List == null)
                result.Data = null;
            result.Data = List;
            result.Succeed = true;
            return result;
        }
        //查询对应设备id的详情
        public Result<List<DeviceDetails>, int> getDeviceDetails(int deviceID)
        {
            Result<List<DeviceDetails>, int> result = new Result<List<DeviceDetails>, int>();
            // The list may be empty, and that still counts as success.
            List<DeviceDetails> List = _dbSession.DeviceDetailsRepository.LoadEntities(o => o.DeviceID == deviceID).ToList();
            if (List == null)
                result.Data = null;
            result.Data = List;
            result.Succeed = true;
            return result;
        }
        //更新设备详情
        public Result<int, int> updateDeviceDetails(DeviceDetails deviceDetails)
        {
            Result<int, int> result = new Result<int, int>();
            // The match is on the row's own id, so the caller must send the key of an existing
            // row.
            var dbDeviceDetail = _dbSession.DeviceDetailsRepository.LoadEntities(o => o.id== deviceDetails.id).FirstOrDefault();

            if (dbDeviceDetail == null)
            {
                result.Error.Msg = "记录不存在，或者被删除!";
                result.Error.InnerErrorMsg = "数据不存在";
                return result;
            }
            // Only Amount, DeviceID and Period are copied onto the loaded entity; other columns
            // keep their stored values. Unlike the add path, the new DeviceID is not checked
            // against other rows.
            dbDeviceDetail.Amount = deviceDetails.Amount;
            dbDeviceDetail.DeviceID = deviceDetails.DeviceID;
            dbDeviceDetail.Period = deviceDetails.Period;

            
            _dbSession.DeviceDetailsRepository.UpdateEntities(dbDeviceDetail);
            try
            {
                _dbSession.SaveChanges();
            }
            catch (Exception ex)
            {
                result.Error.Msg = "更新信息失败";
                result.Error.InnerErrorMsg = ex.ToString();
                return result;
            }
            result.Succeed = true;
            return result;
        }
        //删除设备详情
        public Result<int, int> deleteDeviceDetails(int[] devicetailsIDs)
        {
            Result<int, int> result = new Result<int, int>();
            // Rows are looked up one by one. The first missing id returns at once, before
            // SaveChanges, so no deletion from this call is saved. An empty array skips the loop
            // and reports success.
            foreach (var devicetailsID in devicetailsIDs)
            {
                DeviceDetails item = _dbSession.DeviceDetailsRepository.LoadEntities(o => o.id == devicetailsID).FirstOrDefault();
                if (item == null)
                {
                    result.Error.Msg = "读取的数据没有找到";
                    result.Error.InnerErrorMsg = "数据库无记录";
                    return result;
                }
                _dbSession.DeviceDetailsRepository.DeleteEntities(item);
            }

            try
            {
                _dbSession.SaveChanges();
            }
            catch (Exception ex)
            {
                result.Error.Msg = "删除信息失败";
                result.Error.InnerErrorMsg = ex.ToString();
                return result;
            }
            result.Succeed = true;
            return result;
        }
    }
}
