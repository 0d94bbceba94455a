/*
 * One identifier captured by a device at a given time, optionally with citizen card data;
 * Processed starts false, so a new reading is pending.
 */
using Shared.AccessControl.Interfaces;
using Shared.AccessControl.Interfaces.CitizenCard;
using System;

namespace Shared.AccessControl.Devices
{
    public class Reading
    {
        public Guid Id { get; set; }
        public int DeviceId { get; set; }
        public Device Device { get; set; }
        public String Identifier { get; set; }
        public DateTime Date { get; set; }
        public Boolean Processed { get; set; } = false; 


        public CitizenCardCitizen CitizenCard { get; set; }

        

    }
}
