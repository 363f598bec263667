using Device_Admin.EFModel;
using System.Data.Entity;
using System.Runtime.Remoting.Messaging;

namespace Device_Admin.DAL.Core
{
    /// <summary>
    /// 上下文工厂通过CallContext保持线程内数据安全
    /// </summary>
    public class EFContextFactory
    {
        /// <summary>
        /// Returns the context stored under the "DbContext" key in the call context, creating and
        /// storing one on first use, so every DAL and DbSession.SaveChanges share it.
        /// </summary>
        public static DbContext GetCurrentDbContext()
        {
            DbContext dbContext = CallContext.GetData("DbContext") as DbContext;
            if (dbContext == null)
            {
                dbContext = new DeviceAdminEntities();
                CallContext.SetData("DbContext", dbContext);
            }
            return dbContext;
        }
    }
}
