/*
 * A plain record of one named entry: a timestamp, a user, app and device details, options text, a
 * nullable state byte and error text, with no behaviour of its own.
 */
namespace ESPORT.DataModel {
    
    using System;
    
    public class WsStat
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public Nullable<System.DateTime> Timestamp { get; set; }
        public string UserId { get; set; }
        public Nullable<short> AppType { get; set; }
        public string AppVersion { get; set; }
        public Nullable<int> DeviceId { get; set; }
        public Nullable<bool> ExistingMember { get; set; }
        public string Options { get; set; }
        public Nullable<byte> State { get; set; }
        public string Error { get; set; }
    }
}
