/*
 * Stores an int Id, the owning user's Id, an optional timestamp and an optional short AppType.
 */
using System;

namespace ESPORT.DataModel
{
    public class UsersLogins
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public Nullable<System.DateTime> DateTime { get; set; }
        public Nullable<short> AppType { get; set; }

        public virtual Users Users { get; set; }
    }
}
