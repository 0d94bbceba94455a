/*
 * Pairs a user's Guid with a name; the one declared constructor requires both, so no parameterless
 * constructor exists, though both properties stay settable afterwards.
 */
using System;

namespace ESPORT.BLL
{
    [Serializable]
    public class Seller
    {
        private Guid _userId;

        public Guid UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private String _userName;

        public String UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public Seller(Guid userId, String userName)
        {
            this.UserId = userId;
            this.UserName = userName;
        }
    }
}
