/*
 * Holds one claim, a type and value pair, for the user named by UserId.
 */
namespace ESPORT.DataModel
{
    public class UsersClaim
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string ClaimType { get; set; }
        public string ClaimValue { get; set; }
        public virtual Users Users { get; set; }
    }
}
