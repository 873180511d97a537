/*
 * Moves the settings database up one schema step by running StringTable statements through the
 * caller's command inside one transaction. One leading statement and two trailing statements
 * always run. Six statements in between run only when ConnectionStringChecker.efhl accepts the
 * connection string. On success it commits, updates version and returns true. On any exception it
 * rolls back and returns false.
 */
using System;

namespace Aura2.SettingsDB.Migration
{
    public class Migration12_13
    {
        public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            // The command must carry the transaction, or its statements would not be undone by the
            // rollback below.
            command.Transaction = transaction;

            try
            {
                command.CommandText = StringTable.GetFormatString(159692);
                command.ExecuteNonQuery();

                // The result of efhl for this StringTable string and the connection string decides
                // whether the six statements run.
                if (ConnectionStringChecker.efhl(StringTable.GetFormatString(159529), command.Connection.ConnectionString))
                {
                    command.CommandText = StringTable.GetFormatString(159521);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(159477);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(159333);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(158101);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(159565);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(159266);
                    command.ExecuteNonQuery();
                }

                // These two statements run on every database, whether or not the block above ran.
                command.CommandText = StringTable.GetFormatString(158160);
                command.ExecuteNonQuery();
                command.CommandText = StringTable.GetFormatString(158014);
                command.ExecuteNonQuery();

                transaction.Commit();
                // version changes only after a successful Commit; it is left alone on the false
                // path.
                version = ConstantProvider.GetConstant(149);
                return true;
            }
            catch (Exception e)
            {
                // Rolling back discards whatever statements had already run, and the exception
                // itself is not passed on.
                transaction.Rollback();
                return false;
            }
        }
    }
}
