/*
 * Role record with name, visible name, application, description and concurrency fields, plus a
 * collection of user-role links that the constructor creates empty.
 */
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class Roles
    {
        public Roles()
        {
            // Because the collection starts empty, callers can add links without a null check.
            this.UsersRole = new HashSet<UsersRole>();
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string VisibleName { get; set; }
        public string Application { get; set; }
        public string Description { get; set; }
        public string NormalizedName { get; set; }
        public string ConcurrencyStamp { get; set; }

        public virtual ICollection<UsersRole> UsersRole { get; set; }
    }
}
