/*
 * Entity for one device row with mostly nullable columns, plus two child collections whose
 * DeviceDetails and DeviceInOut rows point back through DeviceID.
 */
using System;
using System.Collections.Generic;

namespace Device_Admin.EFModel
{
    public class Device
    {
        /// <summary>
        /// Starting both collections as empty HashSets lets code add child rows to a new device
        /// without a null check.
        /// </summary>
        public Device()
        {
            this.DeviceDetails = new HashSet<DeviceDetails>();
            this.DeviceInOut = new HashSet<DeviceInOut>();
        }
    
        public int ID { get; set; }
        public string Name { get; set; }
        public string Mode { get; set; }
        public string Brand { get; set; }
        public Nullable<int> Num { get; set; }
        public Nullable<decimal> Price { get; set; }
        public string PlaceNumber { get; set; }
        public Nullable<double> SeriesID { get; set; }
    
        public virtual ICollection<DeviceDetails> DeviceDetails { get; set; }
        public virtual ICollection<DeviceInOut> DeviceInOut { get; set; }
    }
}
