/*
 * Applies one schema upgrade step to the settings database in a transaction. One StringTable
 * statement runs first, two more run only when ConnectionStringChecker.efhl accepts the connection
 * string, and two final statements always run. The step then commits and sets version, or rolls
 * back and returns false.
 */
using System;

namespace Aura2.SettingsDB.Migration
{
    public class Migration21_22
    {
        public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            // The command must use this transaction so that the rollback covers its statements.
            command.Transaction = transaction;

            try
            {
                command.CommandText = StringTable.GetFormatString(165421);
                command.ExecuteNonQuery();

                // Only two statements depend on efhl here, checked against this StringTable string
                // and the connection string.
                if (ConnectionStringChecker.efhl(StringTable.GetFormatString(165384), command.Connection.ConnectionString))
                {
                    command.CommandText = StringTable.GetFormatString(165376);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(164274);
                    command.ExecuteNonQuery();
                }

                command.CommandText = StringTable.GetFormatString(164335);
                command.ExecuteNonQuery();
                command.CommandText = StringTable.GetFormatString(164299);
                command.ExecuteNonQuery();

                transaction.Commit();
                // The ref version is assigned only after the commit succeeds, so a failed step
                // leaves it as passed in.
                version = ConstantProvider.GetConstant(74);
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
