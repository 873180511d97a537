/*
 * Creates ProjectInfo settings for the project settings layer by handing a loaded DataRow to the
 * ProjectInfo constructor, which turns that row into a ProjectInfo object.
 */
using Aura2.SettingsDB.Settings.ProjectSettings;
using System;
using System.Data;

namespace Aura2.SettingsDB.Factory
{
    public class ProjectInfoFactory : ISettingsFactory<ProjectInfo>
    {
        public ProjectInfo CreateSettings(bool isTemp)
        {
            throw new Exception();
        }

        public ProjectInfo CreateSettings(Guid parentGuid, bool isTemp)
        {
            throw new Exception();
        }

        public ProjectInfo CreateSettings(DataRow row)
        {
            // Each call yields a new object, and the row is passed on with no check of its own.
            return new ProjectInfo(row);
        }

        public ProjectInfo CreateSettings(ProjectInfo settings)
        {
            throw new Exception();
        }

        public ProjectInfo CreateSettings(ProjectInfo settings, Guid newParentGuid)
        {
            throw new Exception();
        }
    }
}
