/*
 * Holds four settable string properties: three folder paths and a user database name.
 */
namespace Aura.DB
{
    public class DbConnection
    {
        public string BelmetoFolder { get; set; }
        public string AuraFolder { get; set; }
        public string AuraFolderOld { get; set; }

        public string UserDatabaseName { get; set; }

    }
}
