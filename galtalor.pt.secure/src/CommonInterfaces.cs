/*
 * Declares two contracts: loading an object context by name, and replacing a connection's database
 * password.
 */
using System.Data.Objects;

namespace galtalor.pt.secure
{
        public interface IObjectContextLoader
    {
        ObjectContext LoadObjectContext(string contextName);
    }

    public interface IPasswordManager
    {
        bool UpdateDBPassword(string userId, string connectionName, ref string newPassword, out string error);
    }

}
