/*
 * Stores a named string value per user and login provider, linked back to Users.
 */
namespace ESPORT.DataModel
{
    public class UsersToken
    {
        public string UserId { get; set; }
        public string LoginProvider { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public virtual Users Users { get; set; }
    }
}
