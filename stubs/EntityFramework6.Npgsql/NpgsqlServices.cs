// Stand-in: Entity Framework 6 provider for PostgreSQL over Npgsql.
// The provider services that EF finds by the invariant name "Npgsql" (configuration:
// <entityFramework><providers><provider invariantName="Npgsql" type="Npgsql.NpgsqlServices, EntityFramework6.Npgsql" />):
// they turn EF's command trees into Npgsql commands and hand out the provider manifest.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;

namespace Npgsql
{
    public sealed class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        static NpgsqlServices()
        {
            System.Data.Entity.Infrastructure.Interception.DbInterception.Add(new NpgsqlTimeoutInterceptor());
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var parameters = new List<DbParameter>();
            var sql = NpgsqlSqlGenerator.Generate(commandTree, parameters);
            return new NpgsqlCommandDefinition(sql, parameters);
        }

        // One manifest serves every PostgreSQL version the schema runs on; the token is kept as given.
        protected override string GetDbProviderManifestToken(DbConnection connection) => "PostgreSQL";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new NpgsqlProviderManifest(manifestToken);
    }

    // Makes a fresh NpgsqlCommand (through NpgsqlFactory) with the generated text and copies of the parameters each time EF asks.
    internal sealed class NpgsqlCommandDefinition : DbCommandDefinition
    {
        private readonly string _sql;
        private readonly List<DbParameter> _parameters;

        public NpgsqlCommandDefinition(string sql, List<DbParameter> parameters)
        {
            _sql = sql;
            _parameters = parameters;
        }

        public override DbCommand CreateCommand()
        {
            var command = NpgsqlFactory.Instance.CreateCommand();
            command.CommandText = _sql;
            foreach (NpgsqlParameter parameter in _parameters)
                command.Parameters.Add(parameter.Clone());
            return command;
        }
    }
}
