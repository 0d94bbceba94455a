namespace ESPORT.BLLv3.Users
{
    public partial class UserShopping : BaseManager
    {
    }
}
