/*
 * Applies one schema step to the settings database within one transaction, using statements read
 * from StringTable. An opening statement and two closing statements run unconditionally. Four
 * statements run only when ConnectionStringChecker.efhl returns true for the connection string.
 * Success commits the work and sets version, and failure rolls everything back and returns false.
 */
using System;

namespace Aura2.SettingsDB.Migration
{
    public class Migration19_20
    {
        public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            // Attaching the transaction to the command lets the rollback undo every statement
            // executed through it.
            command.Transaction = transaction;

            try
            {
                command.CommandText = StringTable.GetFormatString(170818);
                command.ExecuteNonQuery();

                // This gate uses a different StringTable string than the other steps but the same
                // connection string.
                if (ConnectionStringChecker.efhl(StringTable.GetFormatString(170640), command.Connection.ConnectionString))
                {
                    command.CommandText = StringTable.GetFormatString(170632);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(165311);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(170497);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(170554);
                    command.ExecuteNonQuery();
                }

                // These closing statements run regardless of the gate above.
                command.CommandText = StringTable.GetFormatString(165370);
                command.ExecuteNonQuery();
                command.CommandText = StringTable.GetFormatString(165344);
                command.ExecuteNonQuery();

                transaction.Commit();
                // Setting version after Commit means the caller only sees a new version once the
                // changes are durable.
                version = ConstantProvider.GetConstant(77);
                return true;
            }
            catch (Exception e)
            {
                transaction.Rollback();
                return false;
            }
        }
    }
}
