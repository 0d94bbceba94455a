/*
 * Reads, rewrites and saves SQL Server connection strings, both Entity Framework wrapper strings
 * and plain ones, whose password may be stored encrypted. The load methods parse a named config
 * entry, optionally pass the password through PasswordManager.SafeDecrypt, and rebuild the string.
 * UpdatePassword ties the rest together. It changes the login's password on the server through
 * SetSqlPassword. It writes the encrypted new password into the principal connection and into
 * every other connection sharing its server and user, and saves them with SaveConfigConnections.
 * If saving fails, it reverts the server password. LoadAllEFConnections supplies the candidate
 * additional connections.
 */
using Microsoft.SqlServer.Management.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web.Configuration;

namespace galtalor.pt.secure
{
    public class ConnectionManager
    {
        /// <summary>
        /// The provider part of an entity connection string, read by the configured provider's own builder.
        /// </summary>
        private static System.Data.Common.DbConnectionStringBuilder ProviderBuilder(EntityConnectionStringBuilder entStrBuilder)
        {
            // The builder type comes from the provider invariant name inside the entity string, so
            // keyword parsing follows that provider rather than always SqlConnectionStringBuilder.
            var builder = System.Data.Common.DbProviderFactories.GetFactory(entStrBuilder.Provider).CreateConnectionStringBuilder();
            builder.ConnectionString = entStrBuilder.ProviderConnectionString;
            return builder;
        }

        /// <summary>
        /// The named entry must exist in connectionStrings. Only the password is touched.
        /// SafeDecrypt returns its input unchanged when it is blank or cannot be decrypted, so a
        /// plain-text password passes through even when decrypt is true.
        /// </summary>
        public static string LoadEFConnectionString(bool decrypt = true, string connectionName = "Entities")
        {
            var entStrBuilder = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings[connectionName].ConnectionString);

            var sqlStrBuilder = ProviderBuilder(entStrBuilder);

            if (decrypt)
            {
                sqlStrBuilder["Password"] = PasswordManager.SafeDecrypt((string)sqlStrBuilder["Password"]);
            }

            //replace provider connection with decrypted password
            entStrBuilder.ProviderConnectionString = sqlStrBuilder.ConnectionString;
            return entStrBuilder.ConnectionString;
        }

        public static string LoadEF_BlobsConnectionString(bool decrypt = true, string connectionName = "Entities")
        {
            var entStrBuilder = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings[connectionName].ConnectionString);

            // Parses the provider part as SQL Server whatever the configured provider is, unlike
            // LoadEFConnectionString.
            var sqlStrBuilder = new SqlConnectionStringBuilder(entStrBuilder.ProviderConnectionString);
            // Derives the companion database by suffix, so catalog Sales becomes Sales_blobs.
            sqlStrBuilder.InitialCatalog += "_blobs";

            entStrBuilder.Metadata = entStrBuilder.Metadata.Replace(connectionName, connectionName + "_blobs");

            var password = sqlStrBuilder.Password;
            if (decrypt)
            {
                password = PasswordManager.SafeDecrypt(sqlStrBuilder.Password);
                sqlStrBuilder.Password = password;
            }

            //replace provider connection with decrypted password
            entStrBuilder.ProviderConnectionString = sqlStrBuilder.ConnectionString;
            return entStrBuilder.ConnectionString;
        }

        /// <summary>
        /// For entries that are plain SQL Server strings rather than entity strings; the result
        /// carries no metadata or provider.
        /// </summary>
        public static string LoadSQLConnectionString(bool decrypt = true, string connectionName = "Entities")
        {
            var strBuilder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings[connectionName].ConnectionString);
            if (decrypt)
            {
                strBuilder.Password = PasswordManager.SafeDecrypt(strBuilder.Password);
            }

            return strBuilder.ConnectionString;
        }

        /// <summary>
        /// Returns only the provider part of an entity entry, usable for a direct database
        /// connection.
        /// </summary>
        public static string LoadSqlFromEFConnectionString(bool decrypt = true, string connectionName = "Entities")
        {
            var entStrBuilder = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings[connectionName].ConnectionString);
            var sqlStrBuilder = ProviderBuilder(entStrBuilder);
            if (decrypt)
            {
                sqlStrBuilder["Password"] = PasswordManager.SafeDecrypt((string)sqlStrBuilder["Password"]);
            }
            return sqlStrBuilder.ConnectionString;
        }

        /// <summary>
        /// Mutates entStrBuilder: its provider string is overwritten with the current state of
        /// sqlStrBuilder, and the caller's builder keeps that change.
        /// </summary>
        public static string GenerateEntityConnectionString(EntityConnectionStringBuilder entStrBuilder, SqlConnectionStringBuilder sqlStrBuilder)
        {
            //replace provider connection with new password
            entStrBuilder.ProviderConnectionString = sqlStrBuilder.ConnectionString;
            //get back "full" string for Entity Framework
            return entStrBuilder.ConnectionString;
        }

        public static string GenerateEntityConnectionString(string meta, string provider, string initialCatalog
            , string dataSource, string userID, string pass, bool integratedSecurity)
        {
            var entStrBuilder = new EntityConnectionStringBuilder()
            {
                Metadata = meta,
                Provider = provider,
                ProviderConnectionString = new SqlConnectionStringBuilder()
                {
                    InitialCatalog = initialCatalog,
                    DataSource = dataSource,
                    IntegratedSecurity = integratedSecurity,
                    UserID = userID,
                    Password = pass
                }.ConnectionString
            };

            return entStrBuilder.ConnectionString;
        }


        /// <summary>
        /// Returns false with error filled when the server change or the config save fails.
        /// Exceptions thrown while parsing entries are not caught here; EFFactory.UpdateDBPassword
        /// turns them into an error message.
        /// </summary>
        public static bool UpdatePassword(string connectionNamePrincipal, string[] connectionNameAdds, string userId, ref string updatedPass, out string error)
        {
            var retVal = true;
            error = string.Empty;

            var newPasswordCipher = string.Empty;

            // NextInt treats its upper bound as exclusive, so asking for 40 yields a password of
            // 24 to 39 characters.
            var newPassword = PasswordManager.GeneratePassword(40);
            //Load connectionString to decrypt server password
            var entityConnection = ConfigurationManager.ConnectionStrings[connectionNamePrincipal].ConnectionString;
            var entStrBuilder = new EntityConnectionStringBuilder(entityConnection);
            var sqlStrBuilder = new SqlConnectionStringBuilder(entStrBuilder.ProviderConnectionString);

            // The stored password may be encrypted or plain; SafeDecrypt covers both, so the
            // server login gets the real current password.
            var curPassword = PasswordManager.SafeDecrypt(sqlStrBuilder.Password);

            //SQL server change password
            if (SetSqlPassword(entityConnection, curPassword, newPassword, out error))
            {
                // Config entries receive only the encrypted form; the plain newPassword exists
                // only in this method and on the server.
                newPasswordCipher = PasswordManager.SafeEncrypt(newPassword);

                Dictionary<string, string> updatedEntConnections = new Dictionary<string, string>();
                sqlStrBuilder.Password = newPasswordCipher;
                //Generate connection with updated password
                entityConnection = ConnectionManager.GenerateEntityConnectionString(entStrBuilder, sqlStrBuilder);
                updatedEntConnections.Add(connectionNamePrincipal, entityConnection);

                // A connection is updated only if it shares the principal's DataSource and UserID,
                // compared ignoring case, since that login now has the new password. Names missing
                // from config or blank are skipped. A name equal to the principal, or repeated,
                // makes Dictionary.Add throw.
                if (connectionNameAdds != null)
                {
                    foreach (var conName in connectionNameAdds)
                    {
                        var connection = ConfigurationManager.ConnectionStrings[conName]?.ConnectionString;
                        if (!string.IsNullOrWhiteSpace(connection))
                        {
                            var addEntStrBuilder = new EntityConnectionStringBuilder(connection);
                            var addSqlStrBuilder = new SqlConnectionStringBuilder(addEntStrBuilder.ProviderConnectionString);
                            //Check if same user+server
                            if (addSqlStrBuilder.DataSource.Equals(sqlStrBuilder.DataSource, StringComparison.CurrentCultureIgnoreCase)
                                && addSqlStrBuilder.UserID.Equals(sqlStrBuilder.UserID, StringComparison.CurrentCultureIgnoreCase))
                            {
                                addSqlStrBuilder.Password = newPasswordCipher;
                                connection = ConnectionManager.GenerateEntityConnectionString(addEntStrBuilder, addSqlStrBuilder);
                                updatedEntConnections.Add(conName, connection);
                            }
                        }
                    }
                }

                //Save updated password to config file
                retVal = ConnectionManager.SaveConfigConnections(updatedEntConnections, userId);

                // The rollback logs in with the new password and restores the old one. It reads
                // only server and user from entityConnection, so the encrypted password now in it
                // does not matter. Afterwards error is null if the rollback worked, or holds its
                // message, and the method returns false.
                if (!retVal)
                {
                    //if failed to save new Password, try to rollback SQL password to old password
                    SetSqlPassword(entityConnection, newPassword, curPassword, out error);
                }
                else
                {
                    // Cached entity strings still hold the old password, so they are dropped;
                    // updatedPass is set only on full success.
                    EFFactory.ClearCachedConnectionStrings();
                    updatedPass = newPasswordCipher;
                }

            }
            else
            {
                retVal = false;
                // The server's own message follows a fixed prefix.
                error = $"Não foi possível atualizar a password no servidor SQL. {error}";
            }
            return retVal;
        }

        /// <summary>
        /// Uses SQL Server authentication, taking only server and user name from the entity string
        /// and the password from oldPassword, then asks SMO to change that login's password. Any
        /// exception becomes false plus its message.
        /// </summary>
        public static bool SetSqlPassword(string connectionString, string oldPassword, string newPassword, out string error)
        {
            var retVal = true;
            error = null;
            var entStrBuilder = new EntityConnectionStringBuilder(connectionString);
            var sqlStrBuilder = new SqlConnectionStringBuilder(entStrBuilder.ProviderConnectionString);

            ServerConnection serverConn = new ServerConnection()
            {
                ServerInstance = sqlStrBuilder.DataSource,
                LoginSecure = false,
                Login = sqlStrBuilder.UserID,
                Password = oldPassword
            };

            try
            {
                serverConn.ChangePassword(newPassword);
            }
            catch (Exception ex)
            {
                retVal = false;
                error = ex.Message;
            }

            return retVal;
        }

        public static bool SaveConfigConnections(Dictionary<string, string> connCollection, string userId)
        {
            bool result = true;

            System.Configuration.Configuration configuration;
            // AppDomainAppId is set when running under ASP.NET, so the site's root web.config is
            // opened; otherwise the executable's config file is used.
            if (System.Web.HttpRuntime.AppDomainAppId != null)
                configuration = WebConfigurationManager.OpenWebConfiguration("~");
            else
                configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            // Get the connectionStrings section.
            var connectionStringsSection = (ConnectionStringsSection)configuration.GetSection("connectionStrings");

            foreach (var pair in connCollection)
            {
                // Each key must already exist in the section; only its string value is replaced.
                connectionStringsSection.ConnectionStrings[pair.Key].ConnectionString = pair.Value;
            }

            var appSettingsSection = (AppSettingsSection)configuration.GetSection("appSettings");
            //Save encrypt configuration
            if (string.IsNullOrWhiteSpace(appSettingsSection.Settings["encryptedPass"]?.Value))
            {
                // Stored as lowercase true; EFFactory's load methods read this key to decide
                // whether to decrypt.
                appSettingsSection.Settings.Add("encryptedPass", true.ToString().ToLower());
            }
            else
            {
                appSettingsSection.Settings["encryptedPass"].Value = true.ToString().ToLower();
            }

            //Save last Updated info
            var lastUpdated = appSettingsSection.Settings["lastPasswordUpdate"]?.Value;
            // Records the user and the local time formatted day-month-year hours:minutes.
            var strLastUpdate = $"Updated by {userId} - {DateTime.Now.ToString("dd-MM-yyyy HH:mm")}";
            if (string.IsNullOrWhiteSpace(lastUpdated))
            {
                appSettingsSection.Settings.Add("lastPasswordUpdate", strLastUpdate);
            }
            else
            {
                appSettingsSection.Settings["lastPasswordUpdate"].Value = strLastUpdate;
            }

            try
            {
                // A save failure is reported only as false, without the exception.
                configuration.Save(ConfigurationSaveMode.Modified);
            }
            catch (Exception)
            {
                result = false;
            }

            // Refreshed even after a failed save, so later ConfigurationManager reads reflect what
            // is on disk.
            ConfigurationManager.RefreshSection("connectionStrings");
            ConfigurationManager.RefreshSection("appSettings");

            return result;
        }

        /// <summary>
        /// Entries that do not parse as entity strings throw and are skipped by the catch. An entry
        /// is kept when it has metadata and is not named exclude, ignoring case; a blank exclude
        /// excludes nothing. Its provider string must also have Application Name EntityFramework.
        /// Returns an empty array if nothing matches.
        /// </summary>
        public static string[] LoadAllEFConnections(string exclude)
        {
            List<string> connections = new List<string>();
            foreach (ConnectionStringSettings setting in ConfigurationManager.ConnectionStrings)
            {
                try
                {
                    EntityConnectionStringBuilder entityConnectionString = new EntityConnectionStringBuilder(setting.ConnectionString);
                    if (entityConnectionString.ContainsKey("metadata") && !String.IsNullOrWhiteSpace(entityConnectionString.Metadata))
                    {
                        if (String.IsNullOrWhiteSpace(exclude) || !string.Equals(exclude, setting.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            SqlConnectionStringBuilder strBuilder = new SqlConnectionStringBuilder(entityConnectionString.ProviderConnectionString);
                            if (strBuilder.ApplicationName.Equals("EntityFramework", StringComparison.InvariantCultureIgnoreCase))
                            {
                                connections.Add(setting.Name);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }

            return connections.ToArray();
        }


    }

}
