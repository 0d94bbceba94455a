/*
 * Links a user, by UserId, to an external login provider and its key.
 */
namespace ESPORT.DataModel
{
    public class UsersLogin
    {
        public string LoginProvider { get; set; }
        public string ProviderKey { get; set; }
        public string UserId { get; set; }
        public virtual Users Users { get; set; }
    }
}
