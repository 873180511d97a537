/*
 * Creates RecentProject settings from database rows. StoreFactory builds one instance of this
 * class and gives it to the recent project store that it keeps for the whole session.
 */
using Aura2.SettingsDB.Settings.ProjectSettings;
using System;
using System.Data;

namespace Aura2.SettingsDB.Factory
{
    public class RecentlyProjectsFactory : ISettingsFactory<RecentProject>
    {
        public RecentProject CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public RecentProject CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public RecentProject CreateSettings(DataRow row)
        {
            // The row goes straight to the RecentProject constructor with no check here, so any
            // handling of a null or incomplete row rests with that constructor.
            return new RecentProject(row);
        }

        public RecentProject CreateSettings(RecentProject settings)
        {
            throw new Exception();
        }

        public RecentProject CreateSettings(RecentProject settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
