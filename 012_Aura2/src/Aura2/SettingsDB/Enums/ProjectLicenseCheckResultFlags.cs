using System;

namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// Bit flags, so a check may report several results at once.
    /// </summary>
    [Flags]
    public enum ProjectLicenseCheckResultFlags
    {
        OK = 0,
        License = 1,
        Premium = 2,
        InvalidProject = 4,
        LicenseChanged = 8,
        Error = 16
    }
}
