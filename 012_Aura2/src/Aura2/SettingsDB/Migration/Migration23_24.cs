/*
 * Runs three StringTable statements in order inside one transaction on the settings database, with
 * no condition on any of them. On success it commits, sets version and returns true. On any
 * exception it rolls back and returns false.
 */
using System;

namespace Aura2.SettingsDB.Migration
{

    public class Migration23_24
    {
        public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            // The transaction makes the three statements succeed or fail as a group.
            command.Transaction = transaction;

            try
            {
                command.CommandText = StringTable.GetFormatString(164791);
                command.ExecuteNonQuery();
                command.CommandText = StringTable.GetFormatString(164764);
                command.ExecuteNonQuery();
                command.CommandText = StringTable.GetFormatString(164858);
                command.ExecuteNonQuery();
                transaction.Commit();
                // version changes only after the commit succeeds.
                version = ConstantProvider.GetConstant(69);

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
