/*
 * Writes the SQL text and every parameter name and value of asynchronous non-query commands to a
 * debug-level logger before Entity Framework Core runs them. The command and interception result
 * are then passed to the base implementation unchanged.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore.Diagnostics;
using NLog;

namespace Aura.Monolith.Infrastructure.Data;

public class InsertDataLoggerInterceptor : DbCommandInterceptor
{
    private static readonly Logger Logger = LogManager.GetLogger("Database.Sql.NonQuery");

    public override async ValueTask<InterceptionResult<int>> NonQueryExecutingAsync(
        DbCommand command,
        CommandEventData eventData,
        InterceptionResult<int> result,
        CancellationToken cancellationToken = new CancellationToken())
    {
        // When debug logging is off, this returns early so the parameter loop is skipped.
        if (!Logger.IsDebugEnabled)
        {
            return await base.NonQueryExecutingAsync(command, eventData, result, cancellationToken);
        }

        Logger.Debug("Executing non-query command. CommandText: {CommandText}", command.CommandText);
        foreach (DbParameter param in command.Parameters)
        {
            // Values are logged as they are, so any data bound to a parameter reaches the log.
            Logger.Debug("SQL parameter {ParameterName}={ParameterValue}", param.ParameterName, param.Value);
        }

        return await base.NonQueryExecutingAsync(command, eventData, result, cancellationToken);
    }
}
