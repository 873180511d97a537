/*
 * Upgrades the settings database by one schema step, executing StringTable statements through the
 * caller's command within one transaction. One leading statement and two trailing statements run
 * on every database. Four statements between them depend on ConnectionStringChecker.efhl returning
 * true for the connection string. A successful run commits the changes and sets version, while any
 * exception rolls back and yields false.
 */
using System;

namespace Aura2.SettingsDB.Migration
{
    public class Migration22_23
    {
        public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            // All statements are enlisted in this transaction so that they commit or roll back as
            // a unit.
            command.Transaction = transaction;

            try
            {
                command.CommandText = StringTable.GetFormatString(164144);
                command.ExecuteNonQuery();

                // efhl is given this step's StringTable string and the connection string. A false
                // result skips all four statements but still lets the step succeed.
                if (ConnectionStringChecker.efhl(StringTable.GetFormatString(164115), command.Connection.ConnectionString))
                {
                    command.CommandText = StringTable.GetFormatString(164109);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(164088);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(163899);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(164160);
                    command.ExecuteNonQuery();
                }

                // These two trailing statements run whether or not the gated block ran.
                command.CommandText = StringTable.GetFormatString(163938);
                command.ExecuteNonQuery();
                command.CommandText = StringTable.GetFormatString(163912);
                command.ExecuteNonQuery();

                transaction.Commit();
                // version is taken from ConstantProvider only once Commit has succeeded.
                version = ConstantProvider.GetConstant(150);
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
