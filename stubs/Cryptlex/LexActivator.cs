// Stand-in for the Cryptlex LexActivator licence client. There is no licence server here: every
// check, activation and deactivation is refused, and every licence or trial value read throws.
using System;

namespace Cryptlex
{
    public static class LexStatusCodes
    {
        public const int LA_OK = 0;
        public const int LA_FAIL = 1;
        public const int LA_EXPIRED = 20;
        public const int LA_GRACE_PERIOD_OVER = 22;
        public const int LA_TRIAL_EXPIRED = 25;
    }

    public class LexActivatorException : Exception
    {
        public int Code { get; }

        public LexActivatorException(int code)
            : base($"Licence refused (status {code}): no licence server is available.")
        {
            Code = code;
        }
    }

    public static class LexActivator
    {
        public enum PermissionFlags : uint
        {
            LA_USER = 1,
            LA_SYSTEM = 2,
        }

        public delegate void CallbackType(uint status);

        private static string? productData;
        private static string? productId;
        private static string? licenseKey;
        private static CallbackType? licenseCallback;

        public static void SetProductData(string data) => productData = data;

        public static void SetProductId(string id, PermissionFlags flags) => productId = id;

        public static void SetLicenseCallback(CallbackType callback) => licenseCallback = callback;

        public static void SetLicenseKey(string key) => licenseKey = key;

        public static void SetActivationMetadata(string key, string value)
        {
        }

        public static int IsLicenseGenuine() => LexStatusCodes.LA_FAIL;

        public static int IsTrialGenuine() => LexStatusCodes.LA_FAIL;

        public static int ActivateLicense() => LexStatusCodes.LA_FAIL;

        public static int ActivateLicenseOffline(string filePath) => LexStatusCodes.LA_FAIL;

        public static int ActivateTrial() => LexStatusCodes.LA_FAIL;

        public static int DeactivateLicense() => LexStatusCodes.LA_FAIL;

        public static int GenerateOfflineActivationRequest(string filePath) => LexStatusCodes.LA_FAIL;

        public static int GenerateOfflineDeactivationRequest(string filePath) => LexStatusCodes.LA_FAIL;

        public static string GetTrialId() => throw new LexActivatorException(LexStatusCodes.LA_FAIL);

        public static string GetActivationMetadata(string key) => throw new LexActivatorException(LexStatusCodes.LA_FAIL);

        public static string GetLicenseMetadata(string key) => throw new LexActivatorException(LexStatusCodes.LA_FAIL);

        public static uint GetLicenseExpiryDate() => throw new LexActivatorException(LexStatusCodes.LA_FAIL);

        public static uint GetTrialExpiryDate() => throw new LexActivatorException(LexStatusCodes.LA_FAIL);
    }
}
