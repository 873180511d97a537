/*
 * Wraps the LexActivator library to turn the stored license, or a trial, into the application's
 * edition, package, flag and premium state, and raises events when that state changes. The
 * constructor configures the product, registers a callback and then calls SetLicense. SetLicense
 * snapshots the current values, clears them, asks LexActivator whether the license is genuine, and
 * then either reads license metadata through ApplyValues or falls back to trial or reduced states.
 * The library callback runs CheckLicense, which re-reads the metadata, compares it with the cached
 * state, and on any difference reruns SetLicense and sends a message. Activation and deactivation
 * methods rerun SetLicense only after LexActivator reports success.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Aura2.LM.Enums;
using Cryptlex;

namespace Aura2.LM
{
    public class LicenseManager
    {
        /// <summary>
        /// Raised with a null sender and null arguments. SetLicense raises it when edition, package
        /// or flag differs from its snapshot, and SetDemonstrationEdition raises it on every actual
        /// change of demo edition.
        /// </summary>
        public event EventHandler LicenseChanged;

        /// <summary>
        /// Backing field for Edition. The setter notifies NotificationCenter on every assignment,
        /// so each compound `Edition |= ...` in TrySetTrial and SetLicense produces its own
        /// notification, including the None written at the start of SetLicense.
        /// </summary>
        private Edition _cachedEdition;

        #region License properties

        /// <summary>
        /// premium features enabled
        /// </summary>
        public bool HasPremium { get; private set; }

        /// <summary>
        /// premium has an expiry date
        /// </summary>
        public bool HasPremiumExpiry { get; private set; }

        /// <summary>
        /// premium expired, but still inside its grace period
        /// </summary>
        public bool HasPremiumGracePeriod { get; private set; }

        /// <summary>
        /// premium expiry time
        /// </summary>
        public DateTime PremiumExpiry { get; private set; }

        /// <summary>
        /// edition with active devices
        /// </summary>
        public Edition Edition
        {
            get => _cachedEdition;
            private set
            {
                _cachedEdition = value;
                // Invoked even when the new value equals the old one, so listeners can see
                // intermediate values within a single SetLicense run.
                NotificationCenter.Instance.EditionChange?.Invoke(null, value);
            }
        }

        /// <summary>
        /// detailed edition
        /// </summary>
        public EditionFlag EditionFlag { get; private set; }

        /// <summary>
        /// edition with packages
        /// </summary>
        public EditionPackage EditionPackage { get; private set; }

        /// <summary>
        /// active license status
        /// </summary>
        public LicenseStatus LicenseStatus { get; private set; }

        /// <summary>
        /// demo edition - overrides edition settings and package settings
        /// </summary>
        public DemonstrationEdition DemoEdition { get; private set; } = DemonstrationEdition.None;

        /// <summary>
        /// current license error reason
        /// </summary>
        public (bool hasError, string errors) LicenseError { get; private set; }

        /// <summary>
        /// license manager messages - license errors
        /// </summary>
        public EventHandler<string> LicenseManagerMessageSent { get; set; }

        #endregion License properties

        private const string PRODUCT_ID = "<PRODUCT_ID>";
        private readonly string PRODUCT_DATA = "<PRODUCT_DATA>";
        /// <summary>
        /// IsMetadataFlagSet compares every metadata value against this string, and a key counts as
        /// set only when its value matches exactly.
        /// </summary>
        private string PRODUCT_SHARED_METADATA = "43ce1d3e-7103-42b5-852f-2ad055c94c88";
        private readonly string ACTIVATION_METADATA_KEY = "<ACTIVATION_METADATA_KEY>";

        /// <summary>
        /// Names of license metadata entries read by ReadEdition, ReadEditionPackage, ReadFlag and
        /// ReadExpovery.
        /// </summary>
        private const string EDITION_BASIC_KEY = "<EDITION_BASIC_KEY>";
        private const string EDITION_WORKPLACE_KEY = "<EDITION_WORKPLACE_KEY>";
        private const string EDITION_MACHINE_KEY = "<EDITION_MACHINE_KEY>";
        private const string PACKAGE_BASIC_KEY = "<PACKAGE_BASIC_KEY>";
        private const string PACKAGE_WORKPLACE_KEY = "<PACKAGE_WORKPLACE_KEY>";
        private const string PACKAGE_MACHINE_KEY = "<PACKAGE_MACHINE_KEY>";
        private const string FLAG_SMOKE_RINGS_KEY = "<FLAG_SMOKE_RINGS_KEY>";
        private const string FLAG_PRINT_PREVIEW_KEY = "<FLAG_PRINT_PREVIEW_KEY>";
        private const string FLAG_NO_WATERMARK_KEY = "<FLAG_NO_WATERMARK_KEY>";
        private const string FLAG_XHWM_KEY = "<FLAG_XHWM_KEY>";
        private const string PREMIUM_KEY = "<PREMIUM_KEY>";
        /// <summary>
        /// This entry holds a date string in the invariant format "dd.MM.yyyy HH:mm:ss", which
        /// GetOfflineExpiryDate parses.
        /// </summary>
        private const string PREMIUM_EXPIRY_KEY = "<PREMIUM_EXPIRY_KEY>";

        /// <summary>
        /// Used both to write the activation metadata in ActivateOnline and ActivateOffline and to
        /// read it back in GetLicenseId.
        /// </summary>
        private string ActivationMetadataKey => ACTIVATION_METADATA_KEY;

        public LicenseManager()
        {
            // SetLicense runs last so that product data, callback and product id are all
            // configured before IsLicenseGenuine is queried, and the properties reflect the stored
            // license as soon as construction ends.
            LexActivator.SetProductData(PRODUCT_DATA);
            LexActivator.SetLicenseCallback(LicenseCallback);
            LexActivator.SetProductId(PRODUCT_ID, LexActivator.PermissionFlags.LA_USER);
            SetLicense();
        }

        #region Public functions

        /// <summary>
        /// returns maximal edition received from license
        /// </summary>
        /// <returns></returns>
        public Edition GetCurrentMaxEdition()
        {
            // Picks the highest edition present, in the order MachineBased, WorkplaceBased, Basic.
            // For example, Basic|WorkplaceBased yields WorkplaceBased, and an Edition of None
            // still yields Basic.
            return Edition.HasFlag(Edition.MachineBased) ? Edition.MachineBased :
                Edition.HasFlag(Edition.WorkplaceBased) ? Edition.WorkplaceBased : Edition.Basic;
        }

        /// <summary>
        /// set trial license
        /// </summary>
        /// <returns>trial activated</returns>
        public bool TrySetTrial()
        {
            // Results are OR-ed into the existing Edition and EditionPackage, so the caller must
            // clear them first, as SetLicense does. Returning true tells SetLicense that a trial
            // state, valid or expired, has been applied.
            int status = LexActivator.IsTrialGenuine();
            if (status == LexStatusCodes.LA_OK)
            {
                // A genuine trial unlocks every edition and package, sets the Trial flag, and
                // grants premium that expires with the trial.
                LicenseStatus = LicenseStatus.TrialMode;
                Edition |= Edition.Basic;
                Edition |= Edition.WorkplaceBased;
                Edition |= Edition.MachineBased; // Full Edition received
                EditionPackage |= EditionPackage.Basic;
                EditionPackage |= EditionPackage.Workplace;
                EditionPackage |= EditionPackage.MachineBased;
                EditionFlag = EditionFlag.Trial;
                HasPremium = true;
                HasPremiumExpiry = true;
                HasPremiumGracePeriod = false;
                // The trial expiry is Unix seconds converted to a UTC DateTimeOffset. Its DateTime
                // has Unspecified kind, which ToLocalTime treats as UTC and shifts into local
                // time.
                PremiumExpiry = DateTimeOffset.FromUnixTimeSeconds(GetTrialLicenseExpiryTimestamp()).DateTime.ToLocalTime();
                return true;
            }

            // An expired trial still counts as handled: it gives Basic only and no premium.
            // EditionFlag keeps the value the caller left, which is None when the caller is
            // SetLicense.
            if (status == LexStatusCodes.LA_TRIAL_EXPIRED)
            {
                LicenseStatus = LicenseStatus.TrialExpired;
                Edition |= Edition.Basic;
                EditionPackage |= EditionPackage.Basic;
                HasPremium = false;
                HasPremiumExpiry = true;
                HasPremiumGracePeriod = false;
                PremiumExpiry = DateTimeOffset.FromUnixTimeSeconds(GetTrialLicenseExpiryTimestamp()).DateTime.ToLocalTime();
                return true;
            }

            // Any other status means there is no usable trial, and SetLicense then applies its own
            // fallback.
            return false;
        }

        /// <summary>
        /// returns license activation id
        /// </summary>
        /// <returns></returns>
        public string GetLicenseId()
        {
            // A trial has no activation metadata, so its trial id is returned instead. Otherwise
            // this returns the "guid||deviceId" text written at activation, or an empty string if
            // reading it throws.
            if (EditionFlag == EditionFlag.Trial)
            {
                return LexActivator.GetTrialId();
            }
            try
            {
                return LexActivator.GetActivationMetadata(ActivationMetadataKey);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// set (validate and update) license from local storage
        /// </summary>
        public void SetLicense()
        {
            Edition cachedEdition;
            EditionPackage cachedPremium;
            EditionFlag cachedPremiumFlag;
            try
            {
                // Cleared first so that a run that succeeds leaves no stale error from an earlier
                // run.
                LicenseError = (false, null);

                var status = LexActivator.IsLicenseGenuine();

                // The snapshot is taken before the resets below, so the comparison at the end can
                // detect any change the run produces.
                cachedEdition = Edition;
                cachedPremium = EditionPackage;
                cachedPremiumFlag = EditionFlag;

                // HasPremiumExpiry, HasPremiumGracePeriod and PremiumExpiry are not reset here.
                // They change only when ApplyValues or TrySetTrial writes them.
                HasPremium = false;
                EditionPackage = EditionPackage.None;
                Edition = Edition.None;
                EditionFlag = EditionFlag.None;

                // A genuine license reads its values from metadata. Otherwise a trial is tried,
                // and if none applies, Basic edition is granted with a status that depends on the
                // code. Only grace-period-over also grants the Basic package; expired and other
                // errors leave the package at None.
                if (status == LexStatusCodes.LA_OK)
                {
                    LicenseStatus = LicenseStatus.Valid;
                    ApplyValues();
                }
                else if (!TrySetTrial())
                {
                    Edition |= Edition.Basic;
                    if (status == LexStatusCodes.LA_GRACE_PERIOD_OVER)
                    {
                        LicenseStatus = LicenseStatus.GracePeriodOver;
                        EditionPackage |= EditionPackage.Basic;
                    }
                    else if (status == LexStatusCodes.LA_EXPIRED)
                    {
                        LicenseStatus = LicenseStatus.LicenseExpired;
                    }
                    else
                    {
                        LicenseStatus = LicenseStatus.LicenseError;
                    }
                }

                // These flags are set only by ApplyValues, which also sets DemoEdition to Client,
                // so ApplyDemonstrationEdition replaces edition and package with
                // MachineAndWorkplace.
                if (EditionFlag == EditionFlag.PrintPreview ||
                    EditionFlag == EditionFlag.NoWatermark)
                {
                    ApplyDemonstrationEdition();
                }

                // Only edition, package and flag are compared, so a change in LicenseStatus or
                // premium alone raises no LicenseChanged.
                if (!Edition.Equals(cachedEdition) ||
                    !EditionPackage.Equals(cachedPremium) ||
                    !EditionFlag.Equals(cachedPremiumFlag))
                {
                    LicenseChanged?.Invoke(null, null);
                }

            }
            catch (LexActivatorException licException)
            {
                // Only LexActivatorException is caught here, and other exception types propagate
                // to the caller. After the catch, SetDefaultLicense replaces the partially reset
                // state, and no LicenseChanged is raised.
                LicenseError = (true, licException.Message);
                SetDefaultLicense();
            }
        }

        /// <summary>
        /// set devices and edition based on license
        /// </summary>
        public void SetDefaultLicense()
        {
            // Applies Basic edition and package with no premium, except on Linux, where the state
            // becomes Valid, MachineBased and premium. EditionFlag and the premium expiry fields
            // are left untouched.
            LicenseStatus = LicenseStatus.LicenseError;
            HasPremium = false;
            EditionPackage = EditionPackage.Basic;
            Edition = Edition.Basic;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                LicenseStatus = LicenseStatus.Valid;
                Edition = Edition.MachineBased;
                EditionPackage = EditionPackage.MachineBased;
                HasPremium = true;
            }
        }

        /// <summary>
        /// activate trial
        /// </summary>
        /// <returns>return operation code</returns>
        public LicenseActivationResult ActivateTrial()
        {
            // Only a successful activation re-reads the license. An expired trial is reported
            // separately from other failures.
            int status = LexActivator.ActivateTrial();
            if (status == LexStatusCodes.LA_OK)
            {
                SetLicense();
                return LicenseActivationResult.OperationSuccess;
            }
            if (status == LexStatusCodes.LA_TRIAL_EXPIRED)
            {
                return LicenseActivationResult.TrialExpired;
            }
            else
            {
                return LicenseActivationResult.OperationError;
            }
        }

        /// <summary>
        /// online license activation
        /// </summary>
        /// <param name="key">licence key</param>
        /// <returns>return operation code</returns>
        public LicenseActivationResult ActivateOnline(string key)
        {
            string deviceId;
            int status;
            LexActivator.SetLicenseKey(key);

            // The device id is the last dash-separated segment of the key, lowercased. For
            // example, "AB12-CD34-EF56" gives "ef56", and a key without dashes gives the whole key
            // lowercased.
            deviceId = key.Split('-').Last().ToLowerInvariant();
            // The metadata is set before ActivateLicense so that it goes with this activation. A
            // fresh GUID is generated on each call, and GetLicenseId later reads this text back.
            LexActivator.SetActivationMetadata(ActivationMetadataKey,
                $"{Guid.NewGuid()}||{deviceId}");

            status = LexActivator.ActivateLicense();
            if (status == LexStatusCodes.LA_OK)
            {
                SetLicense();
                return LicenseActivationResult.OperationSuccess;
            }
            // On any failure SetLicense is not rerun, so the properties keep the values from the
            // last evaluation.
            if (status == LexStatusCodes.LA_GRACE_PERIOD_OVER)
            {
                return LicenseActivationResult.GracePeriodOver;
            }
            if (status == LexStatusCodes.LA_EXPIRED)
            {
                return LicenseActivationResult.LicenseExpired;
            }
            else
            {
                return LicenseActivationResult.OperationError;
            }
        }

        /// <summary>
        /// offline license activation
        /// </summary>
        /// <param name="key">licence key</param>
        /// <param name="path">license file path</param>
        /// <returns>return operation code</returns>
        public LicenseActivationResult ActivateOffline(string key, string path)
        {
            string deviceId;
            int status;
            LexActivator.SetLicenseKey(key);

            // The device id and metadata are built as in ActivateOnline, and the metadata is
            // written whatever status the offline activation returned.
            status = LexActivator.ActivateLicenseOffline(path);
            deviceId = key.Split('-').Last().ToLowerInvariant();
            LexActivator.SetActivationMetadata(ActivationMetadataKey,
                $"{Guid.NewGuid()}||{deviceId}");

            if (status == LexStatusCodes.LA_OK)
            {
                SetLicense();
                return LicenseActivationResult.OperationSuccess;
            }
            if (status == LexStatusCodes.LA_GRACE_PERIOD_OVER)
            {
                return LicenseActivationResult.GracePeriodOver;
            }
            if (status == LexStatusCodes.LA_EXPIRED)
            {
                return LicenseActivationResult.LicenseExpired;
            }
            else
            {
                return LicenseActivationResult.OperationError;
            }
        }

        /// <summary>
        /// online license deactivation
        /// </summary>
        /// <returns></returns>
        public LicenseActivationResult DeactivateOnline()
        {
            // After a successful deactivation, SetLicense re-evaluates the state, falling back to
            // trial or reduced values as its status checks decide.
            if (LexActivator.DeactivateLicense() == LexStatusCodes.LA_OK)
            {
                SetLicense();
                return LicenseActivationResult.OperationSuccess;
            }
            else
            {
                return LicenseActivationResult.OperationError;
            }
        }

        /// <summary>
        /// enable demonstration mode
        /// </summary>
        /// <param name="demoEdition"></param>
        public void SetDemonstrationEdition(DemonstrationEdition demoEdition)
        {
            // Returning early when the value is unchanged avoids a redundant LicenseChanged.
            if (DemoEdition == demoEdition) return;

            DemoEdition = demoEdition;
            // Overwrites Edition and EditionPackage immediately, whatever the license grants.
            ApplyDemonstrationEdition();
            LicenseChanged?.Invoke(null, null);
        }

        /// <summary>
        /// apply demonstration edition properties
        /// </summary>
        private void ApplyDemonstrationEdition()
        {
            // None resets both values to Basic and discards whatever the license had set.
            // FormForging and Client map to their own values, and any other value leaves both
            // unchanged.
            if (DemoEdition == DemonstrationEdition.None)
            {
                Edition = Edition.Basic;
                EditionPackage = EditionPackage.Basic;
                return;
            }

            if (DemoEdition == DemonstrationEdition.FormForging)
            {
                Edition = Edition.FormForging;
                EditionPackage = EditionPackage.FormForging;
                return;
            }

            if (DemoEdition == DemonstrationEdition.Client)
            {
                Edition = Edition.MachineAndWorkplace;
                EditionPackage = EditionPackage.MachineAndWorkplace;
            }
        }


        /// <summary>
        /// save custom offline activation request
        /// </summary>
        /// <param name="key">license key</param>
        /// <param name="path">license file path</param>
        public void SaveOfflineActivationRequest(string key, string path)
        {
            // The key must be set before the request is generated. Status codes from both calls
            // are ignored, and no license state changes here.
            LexActivator.SetLicenseKey(key);
            LexActivator.GenerateOfflineActivationRequest(path);
        }

        /// <summary>
        /// save custom deactivation request and deactivate key
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public LicenseActivationResult SaveOfflineDeactivationRequest(string path)
        {
            // On success, SetLicense re-evaluates the state so that properties reflect the
            // deactivated license.
            if (LexActivator.GenerateOfflineDeactivationRequest(path) == LexStatusCodes.LA_OK)
            {
                SetLicense();
                return LicenseActivationResult.OperationSuccess;
            }
            else
            {
                return LicenseActivationResult.OperationError;
            }
        }

        /// <summary>
        /// get license token expiry timestamp
        /// </summary>
        /// <returns></returns>
        public uint GetLicenseExpiryTimestamp()
        {
            // Returns Unix seconds as reported by LexActivator, in the same unit TrySetTrial
            // converts for the trial expiry.
            return LexActivator.GetLicenseExpiryDate();
        }

        /// <summary>
        /// get trial license expiry timestamp
        /// </summary>
        /// <returns></returns>
        public uint GetTrialLicenseExpiryTimestamp()
        {
            return LexActivator.GetTrialExpiryDate();
        }

        /// <summary>
        /// license callback
        /// </summary>
        /// <param name="status"></param>
        private void LicenseCallback(uint status)
        {
            // The status code is ignored: every callback triggers a full CheckLicense.
            CheckLicense();
        }

        public bool CheckLicense()
        {
            Edition edition;
            EditionFlag premiumFlag;
            bool premium;

            // Trial mode skips the metadata comparison entirely, because trial values do not come
            // from metadata.
            if (LicenseStatus != LicenseStatus.TrialMode)
            {
                string errors = "";

                edition = ReadEdition();
                premiumFlag = ReadFlag();
                ReadEditionPackage();
                (premium, _, _, _) = ReadExpovery();

                // For the demonstration flags, Edition is forced to MachineAndWorkplace before the
                // comparison below.
                if (EditionFlag == EditionFlag.PrintPreview ||
                    EditionFlag == EditionFlag.NoWatermark)
                {
                    Edition = Edition.MachineAndWorkplace;
                }

                // The message names the highest edition found in fresh metadata. For example,
                // metadata giving Basic|WorkplaceBased while Edition is Basic adds "WORKPLACE". If
                // fresh metadata gives None, no text is added, so that mismatch alone does not
                // count as an error.
                if (edition != Edition)
                {
                    // full
                    if (edition.HasFlag(Edition.MachineBased))
                    {
                        errors += "Plugin Edition error: FULL.\r\n";
                    }
                    else if (edition.HasFlag(Edition.WorkplaceBased))
                    {
                        errors += "Plugin Edition error: WORKPLACE.\r\n";
                    }
                    else if (edition.HasFlag(Edition.Basic))
                    {
                        errors += "Plugin Edition error: BASIC.\r\n";
                    }
                }

                // Fresh metadata is compared against the cached flag. A fresh flag of None adds no
                // text, so losing a flag alone does not count as an error.
                if (EditionFlag != premiumFlag)
                {
                    if (premiumFlag == EditionFlag.SmokeRings)
                    {
                        errors += "Edition flag error: SMS.\r\n";
                    }
                    else if (premiumFlag == EditionFlag.PrintPreview)
                    {
                        errors += "Edition flag error: PV.\r\n";
                    }
                    else if (premiumFlag == EditionFlag.NoWatermark)
                    {
                        errors += "Edition flag error: WM.\r\n";
                    }
                    else if (premiumFlag == EditionFlag.Xhwm)
                    {
                        errors += "Edition flag error: XHWM.\r\n";
                    }
                }

                // Premium inside its grace period counts as true here, matching how ApplyValues
                // sets HasPremium.
                if (premium != HasPremium)
                {
                    // licence premium
                    if (premium)
                    {
                        errors += "Bancha error: premium\r\n";
                    }
                    // licence free
                    else
                    {
                        errors += "Bancha error: free\r\n";
                    }
                }

                // An error is recognised only by non-empty text. The state is then rebuilt from
                // the license before listeners receive the text, and false is returned.
                if (errors.Length != 0)
                {
                    SetLicense();
                    LicenseManagerMessageSent?.Invoke(this, errors);
                    return false;
                }
            }

            if (EditionFlag == EditionFlag.PrintPreview ||
                EditionFlag == EditionFlag.NoWatermark)
            {
                SetDemonstrationEdition(DemoEdition);
            }

            return true;
        }

        #endregion Public functions

        #region Global Licensing functions

        /// <summary>
        /// Each key adds its edition independently, so any combination, including None, can result.
        /// </summary>
        private Edition ReadEdition()
        {
            var edition = Edition.None;

            if (IsMetadataFlagSet(EDITION_BASIC_KEY))
            {
                edition |= Edition.Basic;
            }

            if (IsMetadataFlagSet(EDITION_WORKPLACE_KEY))
            {
                edition |= Edition.WorkplaceBased;
            }

            if (IsMetadataFlagSet(EDITION_MACHINE_KEY))
            {
                edition |= Edition.MachineBased;
            }

            return edition;
        }

        /// <summary>
        /// Built the same way as ReadEdition: each package key is OR-ed in independently.
        /// </summary>
        private EditionPackage ReadEditionPackage()
        {
            var package = EditionPackage.None;

            if (IsMetadataFlagSet(PACKAGE_BASIC_KEY))
            {
                package |= EditionPackage.Basic;
            }

            if (IsMetadataFlagSet(PACKAGE_WORKPLACE_KEY))
            {
                package |= EditionPackage.Workplace;
            }

            if (IsMetadataFlagSet(PACKAGE_MACHINE_KEY))
            {
                package |= EditionPackage.MachineBased;
            }

            return package;
        }

        /// <summary>
        /// Only one flag is returned, and the first key found wins in this fixed order. If both the
        /// smoke-rings and print-preview keys are set, the result is SmokeRings.
        /// </summary>
        private EditionFlag ReadFlag()
        {
            var flag = EditionFlag.None;

            if (IsMetadataFlagSet(FLAG_SMOKE_RINGS_KEY))
            {
                flag = EditionFlag.SmokeRings;
            }
            else if (IsMetadataFlagSet(FLAG_PRINT_PREVIEW_KEY))
            {
                flag = EditionFlag.PrintPreview;
            }
            else if (IsMetadataFlagSet(FLAG_NO_WATERMARK_KEY))
            {
                flag = EditionFlag.NoWatermark;
            }
            else if (IsMetadataFlagSet(FLAG_XHWM_KEY))
            {
                flag = EditionFlag.Xhwm;
            }

            return flag;
        }

        /// <summary>
        /// Returns premium state only when PREMIUM_KEY is set; otherwise every field is false or
        /// default, and PremiumExpiry becomes default(DateTime).
        /// </summary>
        private (bool premium, bool premiumExpiry, DateTime premiumExpiryDate, bool premiumGracePeriod) ReadExpovery()
        {
            bool premium = false;
            bool premiumExpiry = false;
            bool premiumGracePeriod = false;
            DateTime premiumExpiryDate = default;
            if (IsMetadataFlagSet(PREMIUM_KEY))
            {
                premium = true;
                try
                {
                    // A missing or unparsable expiry gives DateTime.MaxValue, meaning premium
                    // never expires. MaxValue is never earlier than Now, so the AddDays below
                    // never overflows.
                    premiumExpiryDate = GetOfflineExpiryDate(PREMIUM_EXPIRY_KEY);
                }
                catch (Exception)
                {
                    premiumExpiryDate = DateTime.MaxValue;
                }

                // Two windows follow from a stored time T. GetOfflineExpiryDate returns E = T + 2
                // days 30 s, and premium holds until E. After E, premium continues as a grace
                // period until E + 2 days, that is T + 4 days 30 s. Once past that, premium is
                // false while premiumExpiry stays true.
                if (premiumExpiryDate < DateTime.Now)
                {
                    premium = false;
                    var premiumExpiryValid = premiumExpiryDate.AddDays(2);
                    if (DateTime.Now < premiumExpiryValid)
                    {
                        premium = true;
                        premiumGracePeriod = true;
                    }
                }

                premiumExpiry = true;
            }
            return (premium, premiumExpiry, premiumExpiryDate, premiumGracePeriod);
        }

        /// <summary>
        /// Any exception, such as a missing key or no activated license, counts as not set, as does
        /// any value other than the shared metadata string.
        /// </summary>
        private bool IsMetadataFlagSet(string metaString)
        {
            try
            {
                if (LexActivator.GetLicenseMetadata(metaString) == PRODUCT_SHARED_METADATA)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        private DateTime GetOfflineExpiryDate(string metaString)
        {
            // Throws FormatException when the text does not match the pattern exactly, and
            // ReadExpovery catches it. The parsed value has Unspecified kind and is compared with
            // local DateTime.Now.
            var date = DateTime.ParseExact(LexActivator.GetLicenseMetadata(metaString),
                "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            // The reported expiry is pushed 2 days and 30 seconds past the stored time, and
            // ReadExpovery's grace period is counted from this shifted value.
            date = date.AddDays(2);
            return date.AddSeconds(30);
        }

        #endregion Global Licensing functions


        /// <summary>
        /// Called by SetLicense after it has reset its values, so each property is overwritten from
        /// metadata. DemoEdition is only ever raised to Client here; other flags leave it as it
        /// was.
        /// </summary>
        private void ApplyValues()
        {
            Edition = ReadEdition();
            (bool premium, bool premiumExpiry, DateTime premiumExpiryDate, bool premiumGracePeriod) = ReadExpovery();
            EditionPackage = ReadEditionPackage();
            EditionFlag = ReadFlag();

            HasPremium = premium;
            HasPremiumExpiry = premiumExpiry;
            HasPremiumGracePeriod = premiumGracePeriod;
            PremiumExpiry = premiumExpiryDate;

            if (EditionFlag == EditionFlag.PrintPreview ||
                EditionFlag == EditionFlag.NoWatermark)
            {
                DemoEdition = DemonstrationEdition.Client;
            }
        }

        /// <summary>
        /// Names each edition present, in fixed order, joined with " &amp; ". For example,
        /// Basic|MachineBased gives the Edition_Basic and Edition_Full strings. If no flag matches,
        /// Edition_No is returned.
        /// </summary>
        public string EditionToString()
        {
            var editions = new List<string>();
            if (Edition.HasFlag(Edition.Basic))
            {
                editions.Add(Language.Strings.Edition_Basic);
            }
            if (Edition.HasFlag(Edition.WorkplaceBased))
            {
                editions.Add(Language.Strings.Edition_WorkplaceBased);
            }
            if (Edition.HasFlag(Edition.MachineBased))
            {
                editions.Add(Language.Strings.Edition_Full);
            }
            if (editions.Count is 0)
            {
                return Language.Strings.Edition_No;
            }
            return string.Join(" & ", editions);
        }
        /// <summary>
        /// Works like EditionToString but over packages, joined with ", ", and uses
        /// Edition_Workplace rather than Edition_WorkplaceBased.
        /// </summary>
        public string EditionPackageToString()
        {
            var editions = new List<string>();
            if (EditionPackage.HasFlag(EditionPackage.Basic))
            {
                editions.Add(Language.Strings.Edition_Basic);
            }
            if (EditionPackage.HasFlag(EditionPackage.Workplace))
            {
                editions.Add(Language.Strings.Edition_Workplace);
            }
            if (EditionPackage.HasFlag(EditionPackage.MachineBased))
            {
                editions.Add(Language.Strings.Edition_Full);
            }
            if (editions.Count is 0)
            {
                return Language.Strings.Edition_No;
            }
            return string.Join(", ", editions);
        }

        /// <summary>
        /// Maps each single flag to its display string. None, or any value not listed here, gives
        /// Edition_LicenseFlag_None.
        /// </summary>
        public string EditionFlagToString()
        {
            if (EditionFlag == EditionFlag.PrintPreview)
            {
                return Language.Strings.Edition_LicenseFlag_PV;
            }
            if (EditionFlag == EditionFlag.NoWatermark)
            {
                return Language.Strings.Edition_LicenseFlag_WM;
            }
            if (EditionFlag == EditionFlag.Xhwm)
            {
                return Language.Strings.Edition_LicenseFlag_Xhwm;
            }
            if (EditionFlag == EditionFlag.SmokeRings)
            {
                return Language.Strings.Edition_LicenseFlag_SMS;
            }
            if (EditionFlag == EditionFlag.Trial)
            {
                return Language.Strings.Edition_LicenseFlag_Trial;
            }
            return Language.Strings.Edition_LicenseFlag_None;
        }
    }
}
