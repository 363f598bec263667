/*
 * Hands out the business services behind their interfaces, and each property get builds a new
 * instance. DeviceInOutService and DeviceDetailsService still share BaseService's static session.
 */
using Device_Admin.IBll;
using Device_Admin.Bll.Service;
namespace Device_Admin.Bll
{
    public class ServiceFactory
    {
        public static IDeviceService DeviceDeal
        {
            get
            {
                return new DeviceService();
            }
        }
        public static IDeviceInOutService DeviceInOutDeal
        {
            get {
                return new DeviceInOutService();
            }
        }
        public static IDeviceDetailsService DeviceDetailsDeal
        {
            get
            {
                return new DeviceDetailsService();
            }
        }
        public static IDeviceStatisticsService DeviceStatisticsDeal
        {
            get
            {
                return new DeviceStatisticsService();
            }
        }
    }
}
