/*
 * Upgrades the settings database by one schema step. A fixed sequence of statements, each fetched
 * from StringTable, runs through the caller's command inside a single transaction. Two groups of
 * statements run only when ConnectionStringChecker.efhl returns true for the connection string.
 * The result is reported through the bool return value and the ref version. The command must
 * belong to a connection that can begin a transaction, and the command's Transaction and
 * CommandText are left changed after the call.
 */
using System;

namespace Aura2.SettingsDB.Migration
{
    public class Migration11_12
    {
        public static bool Up(ref int version, System.Data.SQLite.SQLiteCommand command)
        {
            var       transaction = command.Connection.BeginTransaction();
            // Binding the transaction to the command makes every statement below part of it, so a
            // rollback undoes all of them together.
            command.Transaction = transaction;

            try
            {
                // This first statement runs for every database, before either conditional group.
                command.CommandText = StringTable.GetFormatString(156435);
                command.ExecuteNonQuery();

                // efhl gets a StringTable string and the connection string; only when it returns
                // true do the next ten statements run, in this order.
                if (ConnectionStringChecker.efhl(StringTable.GetFormatString(156536), command.Connection.ConnectionString))
                {
                    command.CommandText = StringTable.GetFormatString(156528);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(156383);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(156191);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(159012);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(159230);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(156324);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(156237);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(158885);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(158945);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(159077);
                    command.ExecuteNonQuery();
                }

                // This check is made independently of the one above, so either group, both groups
                // or neither group may run.
                if (ConnectionStringChecker.efhl(StringTable.GetFormatString(158736), command.Connection.ConnectionString))
                {
                    command.CommandText = StringTable.GetFormatString(158734);
                    command.ExecuteNonQuery();
                    command.CommandText = StringTable.GetFormatString(159676);
                    command.ExecuteNonQuery();
                }

                // These two statements run last for every database, after any conditional groups.
                command.CommandText = StringTable.GetFormatString(159743);
                command.ExecuteNonQuery();
                command.CommandText = StringTable.GetFormatString(159717);
                command.ExecuteNonQuery();

                transaction.Commit();
                // version is assigned only after Commit returns, so a failed step leaves the
                // caller's value unchanged.
                version = ConstantProvider.GetConstant(148);
                return true;
            }
            catch (Exception e)
            {
                // Any exception thrown inside the try ends here, with earlier statements undone;
                // the caller receives only false.
                transaction.Rollback();
                return false;
            }
        }
    }
}
