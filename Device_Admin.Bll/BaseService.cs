/*
 * Gathers the distinct four-character year prefixes of DTime from every outbound ("出库") in/out
 * record. It uses one session, created once by this static field and shared by every derived
 * service.
 */
using Device_Admin.DBFactory;
using Device_Admin.IDAL;
using System.Collections.Generic;
using System.Linq;
using Device_Admin.EFModel;
using Device_Admin.Common;
namespace Device_Admin.Bll
{
    abstract class BaseService
    {
        public static IDbSession _dbSession = DbSessionFactory.GetCurrentDbSession();

        //获取年份
        public static List<string> getAllExportYears()
        {
            List<string> years = new List<string>();
            // ToList runs the query first, so the year slicing happens in memory. A DTime shorter
            // than four characters makes Substring throw.
            var dtime= _dbSession.DeviceInOutRepository.LoadEntities(o =>o.Behavior == "出库").ToList().Select(o => o.DTime);
            foreach (var o in dtime)
                years.Add(o.Substring(0, 4));
            years = years.Distinct().ToList();
            return years;
        }
    }
}
