/*
 * An EF Core interceptor that logs each reader-returning command's SQL text at debug level to a
 * dedicated NLog logger, then lets the command run unchanged.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Logging;
using Npgsql;
using NLog;

namespace Aura.Monolith.Infrastructure.Data;

public class SqlLoggerInterceptor : DbCommandInterceptor
{
    public override InterceptionResult<DbDataReader> ReaderExecuting(
        DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result)
    {
        Logger.Debug("Executing query command. CommandText: {CommandText}", command.CommandText);
        return base.ReaderExecuting(command, eventData, result);
    }

    static readonly Logger Logger = LogManager.GetLogger("Database.Sql.Query");
}
