/*
 * Returns one DbSession per logical call context, creating it on first request and storing it
 * under the "DbSession" key so later calls in that flow reuse it.
 */
using Device_Admin.DAL;
using Device_Admin.DAL.Core;
using Device_Admin.IDAL;
using Device_Admin.IDAL.Core;
using System.Runtime.Remoting.Messaging;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.Common;

namespace Device_Admin.DBFactory
{
    /// <summary>
    /// session工厂通过CallContext保持线程内数据安全
    /// </summary>
    public class DbSessionFactory
    {
        public static IDbSession GetCurrentDbSession()
        {
            IDbSession dbSession = CallContext.GetData("DbSession") as IDbSession;
            // An empty slot, or one holding a non-IDbSession object, yields null through the cast
            // and is replaced.
            if (dbSession == null)
            {
                dbSession = new DbSession();
                CallContext.SetData("DbSession", dbSession);
            }
            return dbSession;
        }
    }
}
