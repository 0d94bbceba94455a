/*
 * Joins a user to a role by string ids and carries its own int Id.
 */
namespace ESPORT.DataModel
{
    public class UsersRole
    {
        public string UserId { get; set; }
        public string RoleId { get; set; }
        public int Id { get; set; }
        public virtual Roles Roles { get; set; }
        public virtual Users Users { get; set; }
    }
}
