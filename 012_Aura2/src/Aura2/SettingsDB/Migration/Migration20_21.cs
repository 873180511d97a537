/*
 * Advances the settings database one schema version with StringTable statements run through the
 * caller's command in a single transaction. The statements run in a fixed order: one first, then
 * eight when ConnectionStringChecker.efhl accepts the connection string, then two more. If every
 * statement and the commit succeed, version is updated and true is returned. Otherwise the
 * transaction is rolled back and false is returned.
 */
using System;

namespace Aura2.SettingsDB.Migration
{
    public class Migration20_21
    {
        public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            // Without this assignment the statements would not be tied to the transaction that is
            // later committed or rolled back.
            command.Transaction = transaction;

            try
            {
                // The first statement runs on every database before the gate is checked.
                command.CommandText = StringTable.GetFormatString(165134);
                command.ExecuteNonQuery();

                // The eight statements inside run only when efhl returns true. If any one of them
                // throws, the remaining statements are skipped and the earlier ones are rolled
                // back.
                if (ConnectionStringChecker.efhl(StringTable.GetFormatString(165201), command.Connection.ConnectionString))
                {
                    command.CommandText = StringTable.GetFormatString(164999);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(165730);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(165539);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(164989);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(165873);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(164919);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(164933);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(165669);
                    command.ExecuteNonQuery();
                }

                // These two statements always follow, after the conditional block has run or been
                // skipped.
                command.CommandText = StringTable.GetFormatString(165594);
                command.ExecuteNonQuery();
                command.CommandText = StringTable.GetFormatString(165568);
                command.ExecuteNonQuery();

                transaction.Commit();
                // version is written only on this success path, after Commit.
                version = ConstantProvider.GetConstant(52);
                return true;
            }
            catch (Exception e)
            {
                // Rollback undoes every statement run so far, and the exception is dropped in
                // favour of a false result.
                transaction.Rollback();
                return false;
            }
        }
    }
}
