/*
 * Holds the schema version, 100, that the one-argument CheckMigration upgrades to.
 */
namespace Aura.DB
{
    public static class DbConsts
    {
        public static int Aura3SqliteDbVersion = 100;
    }
}
