/*
 * Child row of Device holding Behavior, Num and a DTime kept as text, linked through nullable
 * DeviceID.
 */
using System;

namespace Device_Admin.EFModel
{
    public class DeviceInOut
    {
        public int id { get; set; }
        public Nullable<int> DeviceID { get; set; }
        public string Behavior { get; set; }
        public Nullable<int> Num { get; set; }
        public string DTime { get; set; }
    
        public virtual Device Device { get; set; }
    }
}
