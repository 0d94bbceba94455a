// Stand-in: Entity Framework 6 provider for PostgreSQL over Npgsql.
// SQL Server reads a command timeout of int.MaxValue seconds as "no limit" and the business layer sets it so; Npgsql
// counts the timeout in milliseconds and overflows on it. Timeouts past Npgsql's range become 0, its "no limit".
// Each Npgsql reader that EF hands on (queries, raw SQL, function imports) is read fully first (NpgsqlBufferedDataReader),
// so the code may run another command on the connection while it reads the rows, as SQL Server's MARS lets it.
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;

namespace Npgsql
{
    internal sealed class NpgsqlTimeoutInterceptor : IDbCommandInterceptor
    {
        private const int MaxSeconds = int.MaxValue / 1000;

        private static void Clamp(DbCommand command)
        {
            if (command is NpgsqlCommand && command.CommandTimeout > MaxSeconds) command.CommandTimeout = 0;
        }

        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) => Clamp(command);
        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) { }
        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) => Clamp(command);
        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            if (interceptionContext.Result is NpgsqlDataReader reader) interceptionContext.Result = new NpgsqlBufferedDataReader(reader);
        }
        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) => Clamp(command);
        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) { }
    }
}
