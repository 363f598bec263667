/*
 * Standalone place entity with number and name and no navigation property.
 */
namespace Device_Admin.EFModel
{
    public class DevicePlace
    {
        public int ID { get; set; }
        public string PNumber { get; set; }
        public string PName { get; set; }
    }
}
