/*
 * Records one recently opened project, its path and date, mapped to the RecentProject table
 * through DataName attributes.
 */
using Aura2.SettingsDB.Attributes;
using System;
using System.Data;

namespace Aura2.SettingsDB.Settings.ProjectSettings
{
    [TableName("RecentProject")]
    public class RecentProject : BaseSettings
    {
        [DataName("Date")]
        public DateTime Date { get; set; }
        [DataName("Path")]
        public string Path { get; private set; }

        public RecentProject(DataRow row) : base(row)
        {
        }

        public RecentProject(DateTime date, string path)
        {
            // A new entry gets a fresh random Guid, while the row constructor passes the row to
            // the base constructor and adds nothing.
            this.Guid = Guid.NewGuid();
            Path = path;
            Date = date;
        }

    }
}
