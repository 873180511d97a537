/*
 * Values run 0 to 5 in declaration order; the mixed-case names at the end alias upper-case members
 * and compare equal to them.
 */
namespace Aura2.LM.Enums
{
    public enum LicenseActivationResult
    {
        OK,
        LICENSE_EXPIRED,
        LICENSE_SUSPENDED,
        FAIL,
        TRIAL_EXPIRED,
        GracePeriodOver,
        OperationSuccess = OK,
        OperationError = FAIL,
        LicenseExpired = LICENSE_EXPIRED,
        TrialExpired = TRIAL_EXPIRED
    }
}
