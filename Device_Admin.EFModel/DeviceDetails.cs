/*
 * Child row of Device holding Period and Amount, linked through the nullable DeviceID foreign key.
 */
using System;

namespace Device_Admin.EFModel
{
    public class DeviceDetails
    {
        public int id { get; set; }
        public Nullable<int> Period { get; set; }
        public Nullable<int> Amount { get; set; }
        public Nullable<int> DeviceID { get; set; }
    
        public virtual Device Device { get; set; }
    }
}
