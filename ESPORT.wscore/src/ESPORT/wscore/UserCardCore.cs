/*
 * Updates a user card tag by forwarding id and request to a new UserCardManager and returning the
 * UserCard it produces.
 */
using ESPORT.BLLv3.Users;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public  class UserCardCore
    {
        public  UserCard Update(string id, UserCardInputParameters request)
        {

            using (UserCardManager bll = new UserCardManager())
            {
                return bll.UpdateCardTag(id, request);
            }
        }
      
    }
}
