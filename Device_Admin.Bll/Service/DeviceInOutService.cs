/*
 * Records stock movements for devices and keeps each device's Num in step with them, using the
 * session shared through BaseService. Adding a movement loads the device and adjusts its stock by
 * the movement's quantity. It then stages both the device update and the new record, so one
 * SaveChanges writes them together. Deletion removes records only. The queries filter movement
 * records by device, by outbound ("出库") behaviour, or not at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Device_Admin.IBll;
using Device_Admin.Common;
using Device_Admin.EFModel;

namespace Device_Admin.Bll.Service
{
    class DeviceInOutService:BaseService,IDeviceInOutService
    {
        //新增出入库信息
        public Result<int, int> addDeviceInOutInfo(DeviceInOut deviceInOut)
        {
            Result<int, int> result = new Result<int, int>();

           
            // The movement's DeviceID must name an existing device; otherwise nothing is changed.
            Device item = _dbSession.DeviceRepository.LoadEntities(o => o.ID == deviceInOut.DeviceID).FirstOrDefault();
            if (item == null)
            {
                result.Error.Msg = "记录不存在，或者被删除!";
                result.Error.InnerErrorMsg = "数据不存在";
                return result;
            }

             // Only the exact string "入库" counts as stock in; any other Behavior value takes the
             // deduction branch. A null Num on either side is treated as 0.
             if (deviceInOut.Behavior == "入库"){
                 //入库则直接加库存，入库不需要验证
                item.Num = (item.Num ?? 0) + (deviceInOut.Num ?? 0);
            }
            else{
                 //出库则需减库存，出库则需要验证num>库存num
                if ((item.Num ?? 0) < (deviceInOut.Num ?? 0))
                {
                    result.Error.Msg = "库存不足！";
                    result.Error.InnerErrorMsg = "不能为负数";
                    return result;
                }
                // For example, with stock 5, an outbound 3 leaves 2. An outbound 7 fails the check
                // above and leaves stock at 5, because the check runs before any change.
                item.Num = (item.Num ?? 0) - (deviceInOut.Num ?? 0);
            }

            // The single SaveChanges below saves both the stock change and the new record. If it
            // throws, item.Num has already been changed on the loaded entity.
            _dbSession.DeviceRepository.UpdateEntities(item);
            _dbSession.DeviceInOutRepository.AddEntities (deviceInOut);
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

        //出入库删除
        public Result<int, int> deleteDeviceInOut(int[] deviceInOutIDs)
        {
            Result<int, int> result = new Result<int, int>();
            // Deleting movement records does not change the device's Num. The first id not found
            // returns before SaveChanges, so nothing from this call is saved. An empty array
            // reports success.
            foreach (var deviceInOutID in deviceInOutIDs)
            {
                DeviceInOut item = _dbSession.DeviceInOutRepository.LoadEntities(o => o.id == deviceInOutID).FirstOrDefault();
                if (item == null)
                {
                    result.Error.Msg = "读取的数据没有找到";
                    result.Error.InnerErrorMsg = "数据库无记录";
                    return result;
                }
                _dbSession.DeviceInOutRepository.DeleteEntities(item);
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
        //根据设备id查找
        public Result<List<DeviceInOut>, int> getDeviceInOut(string id)
        {
            Result<List<DeviceInOut>, int> result = new Result<List<DeviceInOut>, int>();
            // Convert.ToInt32 returns 0 for a null id. It throws for text that is not a number or
            // is out of Int32 range.
            int deviceID = Convert.ToInt32(id);
            List<DeviceInOut> data = _dbSession.DeviceInOutRepository.LoadEntities(o => o.DeviceID == deviceID).ToList();
            if (data == null)
                result.Data = null;
            result.Data = data;
            result.Succeed = true;
            return result;
        }
        //获取全部出入库操作信息
        public Result<List<DeviceInOut>, int> getDeviceInOut()
        {
            Result<List<DeviceInOut>, int> result = new Result<List<DeviceInOut>, int>();
            // The predicate accepts every row, so this returns the whole movement table.
            List<DeviceInOut> data = _dbSession.DeviceInOutRepository.LoadEntities(o => {
                return true;
            }).ToList();
            if (data == null)
                result.Data = null;
            result.Data = data;
            result.Succeed = true;
            return result;
        }
        //根据设备管理的id查出该设备的所有出库操作记录
        public Result<List<DeviceInOut>, int> getDeviceOut(string id)
        {
            Result<List<DeviceInOut>, int> result = new Result<List<DeviceInOut>, int>();
            int deviceID = Convert.ToInt32(id);
            // The outbound filter is combined with the device id, so inbound records for that
            // device are left out.
            List<DeviceInOut> data = _dbSession.DeviceInOutRepository.LoadEntities(o => o.Behavior=="出库"&&o.DeviceID == deviceID).ToList();
            if (data == null)
                result.Data = null;
            result.Data = data;
            result.Succeed = true;
            return result;
        }
        //查出所有的出库记录
        public Result<List<DeviceInOut>, int> getDeviceOut()
        {
            Result<List<DeviceInOut>, int> result = new Result<List<DeviceInOut>, int>();
            List<DeviceInOut> data = _dbSession.DeviceInOutRepository.LoadEntities(o => o.Behavior == "出库").ToList();
            if (data == null)
                result.Data = null;
            result.Data = data;
            result.Succeed = true;
            return result;
        }
    }
}
