/*
 * Implements the device business operations: adding, listing, searching, updating and deleting
 * devices, plus adding and listing device placement records. Each method builds a fresh Result and
 * works through the shared _dbSession repositories inherited from BaseService. Staged changes
 * reach the database only when _dbSession.SaveChanges is called. Write methods report failure by
 * filling Error.Msg and Error.InnerErrorMsg and returning without setting Succeed; only a path
 * that reaches the end sets Succeed to true. The read methods set Succeed on every path that
 * returns and hand back whatever the repository query yields.
 */
using Device_Admin.Common;
using Device_Admin.EFModel;
using Device_Admin.IBll;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Device_Admin.Bll.Service
{
    internal class DeviceService : BaseService, IDeviceService
    {
        /// <summary>
        /// 添加设备信息
        /// </summary>
        /// <param name="device">设备信息</param>
        /// <returns>如果添加成功为true，否者为false和error</returns>
        public Result<int,int> AddDevice(Device device)
        {
            Result<int,int> reResult = new Result<int,int>();
            // The predicate groups as (Mode and Name both equal) or SeriesID equal, because &&
            // binds tighter than ||. For example, a device with a new name and mode but an
            // existing SeriesID is still rejected.
            List<Device> tempDeviceList = _dbSession.DeviceRepository.LoadEntities(o => o.Mode == device.Mode && o.Name == device.Name || o.SeriesID == device.SeriesID).ToList();//查看是否重复
            if (tempDeviceList.Count != 0)
            {
                reResult.Error.Msg = "添加信息失败.<br/>名称和型号不能同时相同或者订货号相同";
                reResult.Error.InnerErrorMsg = "";
                return reResult;
            }
            // The entity is only staged here. If SaveChanges throws, the exception text is
            // returned in InnerErrorMsg and Succeed stays unset.
            _dbSession.DeviceRepository.AddEntities(device);
            try
            {
                _dbSession.SaveChanges();
            }
            catch (Exception ex)
            {
                reResult.Error.Msg = "添加信息失败";
                reResult.Error.InnerErrorMsg = ex.ToString();
                return reResult;
            }
            reResult.Succeed = true; 
            return reResult;
        }
        /// <summary>
        /// 读取所有设备
        /// </summary>
        /// <returns>设备列表</returns>
        public Result<List<Device>,int> getDevice()
        {
            Result<List<Device>,int> reResult = new Result<List<Device>,int>(); 
            // The statement-bodied lambda accepts every row, so all devices are returned. An empty
            // table ends up as an empty list in Data.
            List<Device> tempDeviceList = _dbSession.DeviceRepository.LoadEntities(o => { return true; }).ToList();
            if (tempDeviceList.Count == 0)
            {
                reResult.Data = null;
            }
            reResult.Data = tempDeviceList;
            reResult.Succeed = true; 
            return reResult;
        }
        /// <summary>
        /// 根据ID读取单个设备
        /// </summary>
        /// <param name="id">设备ID</param>
        /// <returns>设备</returns>
        public Result<Device,int> getOneDevice(int id)
        {
            Result<Device,int> reResult = new Result<Device,int>();
            // FirstOrDefault yields null when no device has this ID. The result then carries null
            // Data but still reports success, so callers must check Data rather than Succeed to
            // detect a missing device.
            Device tdevice = _dbSession.DeviceRepository.LoadEntities(o => o.ID == id).FirstOrDefault();
            if (tdevice == null)
            {
                reResult.Data = null;
            }
            reResult.Data = tdevice;
            reResult.Succeed = true;
            return reResult;
        }
        /// <summary>
        /// 根据参数读取设备
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>设备列表</returns>
        public Result<List<Device>,int> getDevice(string param)
        {
            Result<List<Device>,int> reResult = new Result<List<Device>,int>();
            // A device matches when param occurs as a substring of its Name, Mode or Brand. Any
            // one of the three is enough.
            List<Device> tempDeviceList = _dbSession.DeviceRepository.LoadEntities(o => (o.Name.Contains(param) || o.Mode.Contains(param)||o.Brand.Contains(param))).ToList();
            if (tempDeviceList == null)
            {
                reResult.Data = null;
            }
            reResult.Data = tempDeviceList;
            reResult.Succeed = true;
            return reResult;
        }
        /// <summary>
        /// 更新设备
        /// </summary>
        /// <param name="device">设备</param>
        /// <returns>是否更新成功</returns>
        public Result<int,int> updateDevice(Device device)
        {
            Result<int,int> reResult = new Result<int,int>();
            // The stored entity is loaded and edited field by field, so only Brand, Mode, Name,
            // Num, Price, SeriesID and PlaceNumber change. Any other value on the incoming device
            // is ignored.
            Device tDevice =  _dbSession.DeviceRepository.LoadEntities(o => o.ID == device.ID).FirstOrDefault();
            if (tDevice == null)
            {
                reResult.Error.Msg = "读取的数据没有找到";
                reResult.Error.InnerErrorMsg = "数据库无记录";
                return reResult;
            }
            tDevice.Brand = device.Brand;
            tDevice.Mode = device.Mode;
            tDevice.Name = device.Name;
            tDevice.Num = device.Num;
            tDevice.Price = device.Price;
            tDevice.SeriesID = device.SeriesID;
            tDevice.PlaceNumber = device.PlaceNumber;
            _dbSession.DeviceRepository.UpdateEntities(tDevice);
            try
            {
                _dbSession.SaveChanges();
            }
            catch (Exception e)
            {
                reResult.Error.Msg = "更新设备信息失败";
                reResult.Error.InnerErrorMsg = e.ToString();
                return reResult;
            }
             reResult.Succeed = true;
            return reResult;
        }
        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="deviceIDs">设备列表</param>
        /// <returns>是否删除成功</returns>
        public Result<int,int> deleteDevice(int[] deviceIDs)
        {
            Result<int,int> reResult = new Result<int,int>();
            // Deletions for all IDs are staged first and committed by the single SaveChanges
            // below. If any ID has no device, the method returns before that call and nothing is
            // saved. An empty array skips the loop and reports success.
            foreach (int deviceID in deviceIDs)
            {
                Device device = _dbSession.DeviceRepository.LoadEntities(o => o.ID == deviceID).FirstOrDefault();
                List<DeviceDetails> tDeviceDetailsList = _dbSession.DeviceDetailsRepository.LoadEntities(o => o.DeviceID == deviceID).ToList();
                List<DeviceInOut> tDeviceInOutList = _dbSession.DeviceInOutRepository.LoadEntities(o => o.DeviceID == deviceID).ToList();
                if (device == null)
                {
                    reResult.Error.Msg = "读取的数据没有找到";
                    reResult.Error.InnerErrorMsg = "数据库无记录";
                    return reResult;
                }
                // The device's DeviceDetails and DeviceInOut rows, matched by DeviceID, are staged
                // for removal together with the device itself.
                foreach (DeviceDetails dd in tDeviceDetailsList)
                {
                    _dbSession.DeviceDetailsRepository.DeleteEntities(dd);
                }
                foreach (DeviceInOut dio in tDeviceInOutList)
                {
                    _dbSession.DeviceInOutRepository.DeleteEntities(dio);
                }
                _dbSession.DeviceRepository.DeleteEntities(device);
            }
            try
            {
                _dbSession.SaveChanges();
            }
            catch (Exception e)
            {
                reResult.Error.Msg = "删除设备信息失败";
                reResult.Error.InnerErrorMsg = e.ToString();
                return reResult;
            }
            reResult.Succeed = true;
            return reResult;
        }


        /// <summary>
        /// 添加设备安置地信息
        /// </summary>
        public Result<int, int> AddDevicePlace(DevicePlace devicePlace)
        {
            Result<int, int> reResult = new Result<int, int>();
            
            // The placement is staged exactly as given. The only failure reported comes from
            // SaveChanges.
            _dbSession.DevicePlaceRepository.AddEntities(devicePlace);
            try
            {
                _dbSession.SaveChanges();
            }
            catch (Exception ex)
            {
                reResult.Error.Msg = "添加信息失败";
                reResult.Error.InnerErrorMsg = ex.ToString();
                return reResult;
            }
            reResult.Succeed = true;
            return reResult;
        }

        /// <summary>
        /// 读取设备安置地
        /// </summary>
        public Result<List<DevicePlace>, int> getDevicePlace()
        {
            Result<List<DevicePlace>, int> reResult = new Result<List<DevicePlace>, int>();
            // Every placement is returned. An empty table gives an empty list in Data.
            List<DevicePlace> tempDevicePlaceList = _dbSession.DevicePlaceRepository.LoadEntities(o => { return true; }).ToList();
            if (tempDevicePlaceList == null)
            {
                reResult.Data = null;
            }
            reResult.Data = tempDevicePlaceList;
            reResult.Succeed = true;
            return reResult;
        }
    }
}
