/*
 * Values run 0 to 7, NONE being the default; Valid, LicenseExpired, TrialMode and TrialExpired
 * alias earlier members.
 */
namespace Aura2.LM.Enums
{
    public enum LicenseStatus
    {
        NONE,
        ACTIVATED,
        EXPIRED,
        SUSPENDED,
        TRIAL,
        TRIAL_EXPIRED,
        GracePeriodOver,
        LicenseError,
        Valid = ACTIVATED,
        LicenseExpired = EXPIRED,
        TrialMode = TRIAL,
        TrialExpired = TRIAL_EXPIRED
    }
}
