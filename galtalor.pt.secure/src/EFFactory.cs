using System;
using System.Collections.Generic;
using System.Data.Objects;

namespace galtalor.pt.secure
{
    public class EFFactory
    {
        /// <summary>
        /// One lock guards every read and write of the cache dictionary.
        /// </summary>
        private static volatile object _locker = new object();
        static Dictionary<string, string> ConnectionStringsDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Function that updates the SQL Server password of a named connection and saves the ciphered password in the config file.
        /// </summary>
        /// <param name="userId">User making the password change. This is saved in the appSettings in the lastPasswordUpdate key.</param>
        /// <param name="newPass">Reference to variable that will store the generated ciphered password.</param>
        /// <param name="connectionName">Named connection (from config file) that will be used to update the SQLServer password.
        /// This method will update more than one connection if the have the same combination of UserID + DataSource</param>
        /// <param name="error">Describes any errors that ocurred.</param>
        /// <returns>True or False for operation result. See error for details.</returns>
        public static bool UpdateDBPassword(string userId, string connectionName, ref string newPass, out string error)
        {
            var retVal = true;
            error = null;
            var connections = ConnectionManager.LoadAllEFConnections(connectionName);

            try
            {
                retVal = ConnectionManager.UpdatePassword(connectionName, connections, userId, ref newPass, out error);
            }
            catch (Exception ex)
            {
                retVal = false;
                error = $"Ocorreu um erro ao atualizar a password. {ex.Message} {error}";
            }

            return retVal;
        }

        public static string LoadEFConnectionString(string connectionName)
        {
            // A missing or unparsable "encryptedPass" setting counts as false, so the stored
            // password is used as it is.
            return ConnectionManager.LoadEFConnectionString(AppConfigSettings.Get<bool>("encryptedPass", false), connectionName);
        }

        public static string LoadEF_BlobsConnectionString(string connectionName)
        {
            return ConnectionManager.LoadEF_BlobsConnectionString(AppConfigSettings.Get<bool>("encryptedPass", false), connectionName);
        }

        public static string LoadSqlConnectionString(string connectionName)
        {
            return ConnectionManager.LoadSQLConnectionString(AppConfigSettings.Get<bool>("encryptedPass", false), connectionName);
        }

        public static string LoadSqlFromEFConnectionString(string connectionName)
        {
            return ConnectionManager.LoadSqlFromEFConnectionString(AppConfigSettings.Get<bool>("encryptedPass", false), connectionName);

        }

        /// <summary>
        /// The connection string name must equal the type name. The type needs a constructor that
        /// takes one string.
        /// </summary>
        public static object CreateInstance(string assembly, string name)
        {
            return ObjectActivator.GetInstance(assembly, name, new[] { LoadEFConnectionString(name) });
        }

        /// <summary>
        /// The config entry is found by the class's short name, e.g. a context class "Entities"
        /// reads connection "Entities".
        /// </summary>
        public static object CreateInstance(Type type)
        {
            return ObjectActivator.GetInstance(type, new[] { LoadEFConnectionString(type.Name) });
        }

        internal static void ClearCachedConnectionStrings()
        {
            lock (_locker)
            {
                var dict = ConnectionStringsDictionary;
                if (dict == null) return;
                dict.Clear();
            }
        }

        /// <summary>
        /// Empty results are not cached, so they are loaded again on the next call. The config is
        /// read while the lock is held.
        /// </summary>
        public static string GetEntityConnectionString(string connectionName)
        {
            string connectionString;
            lock (_locker)
            {
                if (!ConnectionStringsDictionary.TryGetValue(connectionName, out connectionString))
                {
                    connectionString = LoadEFConnectionString(connectionName);
                    if (!string.IsNullOrWhiteSpace(connectionString))
                    {
                        ConnectionStringsDictionary.Add(connectionName, connectionString);
                    }
                }
            }
            return connectionString;
        }

        public static string GetEntity_BlobsConnectionString(string connectionName)
        {
            // Blob strings are cached under "<name>_blobs", separate from the main entry.
            string blobConnectionName = $"{connectionName}_blobs";
            string connectionString;
            lock (_locker)
            {
                if (!ConnectionStringsDictionary.TryGetValue(blobConnectionName, out connectionString))
                {
                    connectionString = LoadEF_BlobsConnectionString(connectionName);
                    if (!string.IsNullOrWhiteSpace(connectionString))
                    {
                        ConnectionStringsDictionary.Add(blobConnectionName, connectionString);
                    }
                }
            }
            return connectionString;
        }
    }
}
