/*
 * Entity Framework context opened through the DeviceAdminEntities connection string, exposing one
 * queryable set per entity class.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Device_Admin.EFModel
{
    public class DeviceAdminEntities : DbContext
    {
        public DeviceAdminEntities()
            : base("name=DeviceAdminEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throws if EF tries to build the model from these classes, so the connection string
            // must supply the mapping.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Device> Device { get; set; }
        public DbSet<DeviceDetails> DeviceDetails { get; set; }
        public DbSet<DeviceInOut> DeviceInOut { get; set; }
        public DbSet<DevicePlace> DevicePlace { get; set; }
    }
}
