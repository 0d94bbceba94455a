// Stand-in: Entity Framework 6 provider for PostgreSQL over Npgsql.
// SQL Server reads a command timeout of int.MaxValue seconds as "no limit" and the business layer sets it so; Npgsql
// counts the timeout in milliseconds and overflows on it. Timeouts past Npgsql's range become 0, its "no limit".
// Each Npgsql reader that EF hands on (queries, raw SQL, function imports) is read fully first (NpgsqlBufferedDataReader),
// so the code may run another command on the connection while it reads the rows, as SQL Server's MARS lets it.
// A unique key broken is reported in SQL Server's words, which the code reads ("Violation of UNIQUE KEY ...").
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

        private static void Report<T>(DbCommandInterceptionContext<T> interceptionContext)
        {
            if (interceptionContext.Exception is PostgresException e && e.SqlState == "23505")
                interceptionContext.Exception = new NpgsqlUniqueKeyException(e);
        }

        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) => Clamp(command);
        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) => Report(interceptionContext);
        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) => Clamp(command);
        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            if (interceptionContext.Result is NpgsqlDataReader reader)
                try { interceptionContext.Result = new NpgsqlBufferedDataReader(reader); }
                catch (PostgresException e) { interceptionContext.Exception = e; }
            Report(interceptionContext);
        }
        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) => Clamp(command);
        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) => Report(interceptionContext);
    }

    internal sealed class NpgsqlUniqueKeyException : DbException
    {
        public NpgsqlUniqueKeyException(PostgresException e)
            : base("Violation of UNIQUE KEY constraint '" + e.ConstraintName + "'. Cannot insert duplicate key in object '" + e.SchemaName + "." + e.TableName + "'. " + e.Detail, e) { }
    }
}
