using System;

namespace Aura2.SettingsDB.Enums
{
    /// <summary>
    /// Bit flags, so a result may combine NotLicensed with the reasons.
    /// </summary>
    [Flags]
    public enum LicenseErrorCode
    {
        LMUnknown = 1,
        NotLicensed = 2,
        InvalidProject = 4,
        NoLicense = 8
    }
}
