using Device_Admin.DAL;
using Device_Admin.DAL.Core;
using Device_Admin.IDAL;
using Device_Admin.IDAL.Core;
using System.Runtime.Remoting.Messaging;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.Common;

namespace Device_Admin.DBFactory
{
    /// <summary>
    /// Hands out data-access objects and saves pending changes through the context returned by
    /// EFContextFactory.GetCurrentDbContext.
    /// </summary>
    public class DbSession : IDbSession
    {
        #region 属性

        public IDeviceDAL DeviceRepository
        {
            // Each read of a repository property builds a new DAL instance; none is cached on the
            // session.
            get
            {
                return new DeviceDAL();
            }
        }
        public IDevicePlaceDAL DevicePlaceRepository
        {
            get
            {
                return new DevicePlaceDAL();
            }
        }

        public IDeviceInOutDAL DeviceInOutRepository
        {
            get
            {
                return new DeviceInOutDAL();
            }
        }

        public IDeviceDetailsDAL DeviceDetailsRepository
        {
            get
            {
                return new DeviceDetailsDAL();
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Returns the number of entries written; a failed save, entity validation included,
        /// throws to the caller.
        /// </summary>
        public int SaveChanges()
        {
            try
            {
                return EFContextFactory.GetCurrentDbContext().SaveChanges();
            }
            catch (DbEntityValidationException)
            {
                // Rethrown so the service's catch reports the failure instead of a success.
                throw;
            }
        }

        #endregion
    }
}
