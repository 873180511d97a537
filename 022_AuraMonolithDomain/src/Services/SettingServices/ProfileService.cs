/*
 * Keeps print profiles in the repository and the settings hub in step: every public operation
 * loads or changes a profile, saves it, and then notifies the hub, so connected clients see the
 * new state. Most single-setting updates keep a stored base value and a nullable override. The
 * override is cleared to null when the incoming value matches the base, so only real differences
 * are kept. The full update checks the incoming profile against static ProfileLimits rules before
 * it touches the repository. It then copies some fields from the stored copy onto the incoming
 * one, so the caller cannot change those fields.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura2.Aura.Models.Entities;
using Aura2.Aura.Models.Enums;
using Aura.Models.Limits;
using Aura.Monolith.Domain.Entities;
using Profile = Aura.Monolith.Domain.Entities.Profile;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.Util;
using System.Text.Encodings.Web;

namespace Aura.Monolith.Domain.Services.SettingServices
{
    public partial class ProfileService
    {
        #region DI

        /// <summary>
        /// Receives a notification after each successful save or delete. The repository call always
        /// completes first, so clients are never told about a change that failed to save.
        /// </summary>
        protected virtual ISettingsHubService _hubService { get; }
        /// <summary>
        /// Injected limits instance, handed out as is by GetProfileLimits. UpdateAsync does not
        /// read it and calls static ProfileLimits methods instead.
        /// </summary>
        protected virtual ProfileLimits _profileLimits { get; }
        protected virtual ProfileMaterialService _profileMaterialService { get; }
        /// <summary>
        /// The only source and store of profiles here; each operation reads, changes and writes
        /// through it.
        /// </summary>
        protected virtual IProfileRepository _profileRepository { get; }

        /// <summary>
        /// Leaves every dependency null, so a subclass built through this constructor must override
        /// the virtual properties before any method runs, or each call fails on a null member.
        /// </summary>
        protected ProfileService() {}
        /// <summary>
        /// Every dependency is stored as given, with no null checks, so a missing dependency only
        /// shows up when a method first uses it.
        /// </summary>
        public ProfileService(
            ISettingsHubService hubService,
            ProfileLimits profileLimits,
            ProfileMaterialService profileMaterialService,
            IProfileRepository profileRepository
        )
        {
            _hubService = hubService;
            _profileLimits = profileLimits;
            _profileRepository = profileRepository;
            _profileMaterialService = profileMaterialService;
        }
        
        #endregion

        #region ProfileLimits

        /// <summary>
        /// Returns the injected instance itself, not a copy, so callers share one limits object.
        /// </summary>
        public virtual ProfileLimits GetProfileLimits() =>
            _profileLimits;

        #endregion

        #region Profile

        /// <summary>
        /// Marks the pending changes as fixed. Load, FixChanges, save and notify run in that order,
        /// so the hub receives the entity as it was saved.
        /// </summary>
        public virtual async Task ApplyHardAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            // A missing id ends in a plain Exception before any write, so nothing is saved or
            // broadcast.
            if (profile == null) 
                throw new Exception("Can't find profile");

            // Runs on the loaded entity before UpdateAsync; reordering these would save the
            // profile without the change.
            profile.FixChanges();
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileAsync(profile);
        }
        /// <summary>
        /// Same flow as ApplyHardAsync, but uses the setup variant of the fix and the setup
        /// notification, so setup listeners are told rather than general profile listeners.
        /// </summary>
        public virtual async Task ApplyHardSetupAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null) 
                throw new Exception("Can't find profile");

            profile.FixChangesSetup();
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSetupAsync(profile);
        }
        
        /// <summary>
        /// Same load, change, save, notify flow as ApplyHardAsync, but calls ResetChanges on the
        /// entity in place of FixChanges.
        /// </summary>
        public virtual async Task ResetHardAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null) 
                throw new Exception("Can't find profile");
            
            profile.ResetChanges();

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileAsync(profile);
        }
        /// <summary>
        /// Setup counterpart of ResetHardAsync; it pairs ResetChangesSetup with the setup
        /// notification.
        /// </summary>
        public virtual async Task ResetHardSetupAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null) 
                throw new Exception("Can't find profile");
            
            profile.ResetChangesSetup();

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSetupAsync(profile);
        }
        

        /// <summary>
        /// The repository builds the profile for the target id. The hub is sent the returned
        /// entity, so any values the repository fills in are what clients receive.
        /// </summary>
        public virtual async Task<Profile> CreateAsync(ScopedId targetId)
        {
            var profile = await _profileRepository.CreateAsync(targetId);
            
            _hubService.OnCreateProfileAsync(profile);
            return profile;
        }
        /// <summary>
        /// The repository builds the copy from originId under targetId. Clients see the copy as a
        /// newly created profile, through the same notification that CreateAsync uses.
        /// </summary>
        public virtual async Task<Profile> DuplicateAsync(ScopedId originId, ScopedId targetId)
        {
            var profile = await _profileRepository.DuplicateAsync(originId, targetId);
            
            _hubService.OnCreateProfileAsync(profile);
            return profile;
        }
        /// <summary>
        /// Loads the profile first, so an unknown id throws here and DeleteAsync on the repository
        /// is only ever given an existing entity.
        /// </summary>
        public virtual async Task DeleteAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't find profile");
            
            await _profileRepository.DeleteAsync(profile);
            // Only the id is broadcast, because the entity no longer exists once the delete has
            // finished.
            _hubService.OnDeleteProfileAsync(id);
        }
        
        /// <summary>
        /// Full replace of a profile. All validation runs first, on the incoming object only, so a
        /// rule that fails throws before any read or write. The stored copy is loaded next, fields
        /// the caller must not change are restored from it, and the repository merges the incoming
        /// values into the stored entity.
        /// </summary>
        public virtual async Task UpdateAsync(Profile profile)
        {
            // Static checks on the ProfileLimits type, not on the injected instance.
            ProfileLimits.ValidateOwnedSupportSettings(profile);
            ProfileLimits.ValidateClassicSupportMode(profile.ClassicSupportMode);
            // The override mode is checked only when it is set. A null override means the base
            // mode applies, and that was checked on the line above.
            if (profile.ClassicSupportModeOver != null)
                ProfileLimits.ValidateClassicSupportMode(profile.ClassicSupportModeOver.GetValueOrDefault());

            // Effective values take the override when present and the base otherwise. For example,
            // GenerateSupport true with GenerateSupportOver false gives false, and the flow rules
            // judge that combination.
            var generateSupport = profile.GenerateSupportOver ?? profile.GenerateSupport;
            var supportType = profile.CurrentSupportTypeOver ?? profile.CurrentSupportType;
            var macroLayerHeight = profile.MacroLayerHeightOver ?? profile.MacroLayerHeight;
            // These two values have no override pair here, so the stored values are passed as they
            // are.
            var supportEwmm = profile.SupportEWMM;
            var supportInterfaceEwmm = profile.SupportInterfaceEWMM;
            var generateSupportTopInterface = profile.GenerateSupportTopInterfaceOver ?? profile.GenerateSupportTopInterface;
            var supportTopInterfaceLayerCount = profile.SupportTopInterfaceLayerCountOver ?? profile.SupportTopInterfaceLayerCount;
            var generateSupportBottomInterface = profile.GenerateSupportBottomInterfaceOver ?? profile.GenerateSupportBottomInterface;
            var supportBottomInterfaceLayerCount = profile.SupportBottomInterfaceLayerCountOver ?? profile.SupportBottomInterfaceLayerCount;
            // Checks the effective support settings as one set, so an override that conflicts with
            // another base value is caught.
            ProfileLimits.ValidateClassicSupportFlows(
                generateSupport,
                supportType,
                macroLayerHeight,
                supportEwmm,
                supportInterfaceEwmm,
                generateSupportTopInterface,
                supportTopInterfaceLayerCount,
                generateSupportBottomInterface,
                supportBottomInterfaceLayerCount
            );

            // The base and override slowdown values go in separately, and the final argument is
            // the label the validator receives for this object.
            ProfileLimits.ValidateHeightSlowdown(
                profile.EnableHeightSlowdown,
                profile.SlowdownStartHeight,
                profile.SlowdownStartSpeed,
                profile.SlowdownEndHeight,
                profile.SlowdownEndSpeed,
                profile.EnableHeightSlowdownOver,
                profile.SlowdownStartHeightOver,
                profile.SlowdownStartSpeedOver,
                profile.SlowdownEndHeightOver,
                profile.SlowdownEndSpeedOver,
                "profile"
            );
            // Same base-and-override pattern as the slowdown check, applied to classic support
            // layer heights.
            ProfileLimits.ValidateClassicSupportLayerHeights(
                profile.ClassicSupportUseIndependentLayerHeight,
                profile.ClassicSupportMinLayerHeight,
                profile.ClassicSupportMaxLayerHeight,
                profile.ClassicSupportUseIndependentLayerHeightOver,
                profile.ClassicSupportMinLayerHeightOver,
                profile.ClassicSupportMaxLayerHeightOver,
                "profile"
            );
            // Tree-support twin of the classic layer-height check, with the same argument order
            // and label.
            ProfileLimits.ValidateTreeSupportLayerHeights(
                profile.TreeSupportUseIndependentLayerHeight,
                profile.TreeSupportMinLayerHeight,
                profile.TreeSupportMaxLayerHeight,
                profile.TreeSupportUseIndependentLayerHeightOver,
                profile.TreeSupportMinLayerHeightOver,
                profile.TreeSupportMaxLayerHeightOver,
                "profile"
            );

            // Read only after validation succeeds. A missing profile still throws here, and
            // nothing has been written by then.
            var current = await _profileRepository.ReadByIdAsync(profile.GetScopedId());
            if (current == null)
                throw new Exception("Can't find profile");

            // Group membership and key always come from the stored profile, so a full update
            // cannot move a profile to another group or give it a new key.
            profile.ProfileGroupId = current.ProfileGroupId;
            profile.Key = current.Key;
            // The wipe tower speed and its override are also kept from storage, so whatever the
            // caller sends for them is dropped.
            profile.WipeTowerPrintSpeed = current.WipeTowerPrintSpeed;
            profile.WipeTowerPrintSpeedOver = current.WipeTowerPrintSpeedOver;
            // Each InfillPSolid field and its override, including the extend-into-perimeter ratio,
            // is restored from the stored profile, so this method cannot change them.
            profile.InfillPSolidExtrusionMultP = current.InfillPSolidExtrusionMultP;
            profile.InfillPSolidExtrusionMultPOver = current.InfillPSolidExtrusionMultPOver;
            profile.InfillPSolidEWCoeff = current.InfillPSolidEWCoeff;
            profile.InfillPSolidEWCoeffOver = current.InfillPSolidEWCoeffOver;
            profile.InfillPSolidFillAngle = current.InfillPSolidFillAngle;
            profile.InfillPSolidFillAngleOver = current.InfillPSolidFillAngleOver;
            profile.InfillPSolidFillAngleStep = current.InfillPSolidFillAngleStep;
            profile.InfillPSolidFillAngleStepOver = current.InfillPSolidFillAngleStepOver;
            profile.InfillPSolidSpeed = current.InfillPSolidSpeed;
            profile.InfillPSolidSpeedOver = current.InfillPSolidSpeedOver;
            profile.InfillExtendIntoPerimeterRatioPlasticSolid = current.InfillExtendIntoPerimeterRatioPlasticSolid;
            profile.InfillExtendIntoPerimeterRatioPlasticSolidOver = current.InfillExtendIntoPerimeterRatioPlasticSolidOver;

            // Receives both the stored entity and the prepared incoming one. The hub gets the
            // incoming object, which now carries the restored fields.
            await _profileRepository.ApplyChangesAsync(current, profile);
            _hubService.OnUpdateProfileAsync(profile);
        }
        /// <summary>
        /// Sets the version directly, with no comparison and no override field, so any integer,
        /// including zero or negative, is saved.
        /// </summary>
        public virtual async Task UpdateVersionAsync(ScopedId id, int value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            profile.Version = value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileVersionAsync(id, profile.Version);
        }
        /// <summary>
        /// Sets the name override. The clearing rule is the one used by the methods below.
        /// </summary>
        public virtual async Task UpdateNameAsync(ScopedId id, string? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Ordinal string equality: if Name is "Base" and value is "Base", the override becomes
            // null; "Other" is stored. A null value also leaves the override null.
            profile.NameOver = (value == profile.Name) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileNameAsync(id, profile.Name, profile.NameOver);
        }
        /// <summary>
        /// Shares the update pattern used by the setters below: load, compare against the base,
        /// save, then broadcast the base and the override.
        /// </summary>
        public virtual async Task UpdateIsUniversalAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Nullable comparison: value true against base true gives null, value false gives
            // false. A null value also leaves null, because null never equals a value.
            profile.IsUniversalOver = (value == profile.IsUniversal) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileIsUniversalAsync(id, profile.IsUniversal, profile.IsUniversalOver);
        }
        public virtual async Task UpdateGenerateBrimAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // The same rule holds here: the override keeps only a value that differs from
            // GenerateBrim, so re-sending the base value removes it.
            profile.GenerateBrimOver = (value == profile.GenerateBrim) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateBrimAsync(id, profile.GenerateBrim, profile.GenerateBrimOver);
        }
        public virtual async Task UpdateGenerateBrimInHolesAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // The override is kept only when it differs from GenerateBrimInHoles.
            profile.GenerateBrimInHolesOver = (value == profile.GenerateBrimInHoles) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateBrimInHolesAsync(id, profile.GenerateBrimInHoles, profile.GenerateBrimInHolesOver);
        }
        /// <summary>
        /// Double settings compare with a tolerance instead of exact equality.
        /// </summary>
        public virtual async Task UpdateBrimEWCoeffAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Differences under 0.0001 count as equal: with base 1.2, an input of 1.20005 clears
            // the override, while 1.3 is stored. A null input clears it before the cast, so the
            // cast never sees null.
            profile.BrimEWCoeffOver = (value == null || Math.Abs((double)value - profile.BrimEWCoeff) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileBrimEWCoeffAsync(id, profile.BrimEWCoeff, profile.BrimEWCoeffOver);
        }
        public virtual async Task UpdateBrimExtrusionMultPAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Same tolerance rule, against BrimExtrusionMultP.
            profile.BrimExtrusionMultPOver = (value == null || Math.Abs((double)value - profile.BrimExtrusionMultP) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileBrimExtrusionMultPAsync(id, profile.BrimExtrusionMultP, profile.BrimExtrusionMultPOver);
        }
        public virtual async Task UpdateBrimLoopsAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Integer override: base 3 with input 3 gives null, input 5 stores 5.
            profile.BrimLoopsOver = (value == profile.BrimLoops) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileBrimLoopsAsync(id, profile.BrimLoops, profile.BrimLoopsOver);
        }
        public virtual async Task UpdateBrimDistanceToPartAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // The distance uses the same 0.0001 tolerance, so values closer than that to the base
            // are treated as unchanged.
            profile.BrimDistanceToPartOver = (value == null || Math.Abs((double)value - profile.BrimDistanceToPart) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileBrimDistanceToPartAsync(id, profile.BrimDistanceToPart, profile.BrimDistanceToPartOver);
        }
        /// <summary>
        /// The cellular setters below repeat this flow. Each one differs only in the field, the
        /// compare rule for its type, and the hub method it calls.
        /// </summary>
        public virtual async Task UpdateInfillFCellularEWAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // The broadcast sends the base and the resolved override, so clients can tell an
            // inherited value from an overridden one.
            profile.InfillFCellularEWOver = (value == null || Math.Abs((double)value - profile.InfillFCellularEW) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFCellularEWAsync(id, profile.InfillFCellularEW, profile.InfillFCellularEWOver);
        }
        public virtual async Task UpdateInfillFCellularExtrusionFPercentAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // The percentage is compared as a double, so the tolerance applies on whatever scale
            // the stored value uses.
            profile.InfillFCellularExtrusionFPercentOver = (value == null || Math.Abs((double)value - profile.InfillFCellularExtrusionFPercent) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFCellularExtrusionFPercentAsync(id, profile.InfillFCellularExtrusionFPercent, profile.InfillFCellularExtrusionFPercentOver);
        }
        public virtual async Task UpdateInfillFCellularSpeedCoeffAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // The speed coefficient follows the same tolerance rule as the other double settings.
            profile.InfillFCellularSpeedCoeffOver = (value == null || Math.Abs((double)value - profile.InfillFCellularSpeedCoeff) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFCellularSpeedCoeffAsync(id, profile.InfillFCellularSpeedCoeff, profile.InfillFCellularSpeedCoeffOver);
        }
        public virtual async Task UpdateInfillFCellularMinSegmentLengthAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Same tolerance rule, against InfillFCellularMinSegmentLength.
            profile.InfillFCellularMinSegmentLengthOver = (value == null || Math.Abs((double)value - profile.InfillFCellularMinSegmentLength) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFCellularMinSegmentLengthAsync(id, profile.InfillFCellularMinSegmentLength, profile.InfillFCellularMinSegmentLengthOver);
        }
        public virtual async Task UpdateInfillFCellularExtendIntoPerimetersAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Same tolerance rule, against InfillFCellularExtendIntoPerimeters.
            profile.InfillFCellularExtendIntoPerimetersOver = (value == null || Math.Abs((double)value - profile.InfillFCellularExtendIntoPerimeters) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFCellularExtendIntoPerimetersAsync(id, profile.InfillFCellularExtendIntoPerimeters, profile.InfillFCellularExtendIntoPerimetersOver);
        }
        public virtual async Task UpdateInfillPCellularExtrusionMultPAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Same tolerance rule, against InfillPCellularExtrusionMultP.
            profile.InfillPCellularExtrusionMultPOver = (value == null || Math.Abs((double)value - profile.InfillPCellularExtrusionMultP) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillPCellularExtrusionMultPAsync(id, profile.InfillPCellularExtrusionMultP, profile.InfillPCellularExtrusionMultPOver);
        }
        public virtual async Task UpdateInfillPCellularEWCoeffAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Same tolerance rule, against InfillPCellularEWCoeff.
            profile.InfillPCellularEWCoeffOver = (value == null || Math.Abs((double)value - profile.InfillPCellularEWCoeff) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillPCellularEWCoeffAsync(id, profile.InfillPCellularEWCoeff, profile.InfillPCellularEWCoeffOver);
        }
        public virtual async Task UpdateInfillPCellularFillTypeAsync(ScopedId id, InfillType? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Enum override: lifted equality matches only the same member, so choosing the base
            // fill type clears the override.
            profile.InfillPCellularFillTypeOver = (value == profile.InfillPCellularFillType) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillPCellularFillTypeAsync(id, profile.InfillPCellularFillType, profile.InfillPCellularFillTypeOver);
        }
        public virtual async Task UpdateInfillPCellularFillDensityAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Density is an integer, so the match is exact and there is no tolerance.
            profile.InfillPCellularFillDensityOver = (value == profile.InfillPCellularFillDensity) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillPCellularFillDensityAsync(id, profile.InfillPCellularFillDensity, profile.InfillPCellularFillDensityOver);
        }
        public virtual async Task UpdateInfillPCellularFillAngleAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Angles also use the 0.0001 tolerance, so an angle within it of the base clears the
            // override.
            profile.InfillPCellularFillAngleOver = (value == null || Math.Abs((double)value - profile.InfillPCellularFillAngle) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillPCellularFillAngleAsync(id, profile.InfillPCellularFillAngle, profile.InfillPCellularFillAngleOver);
        }
        public virtual async Task UpdateInfillPCellularFillAngleStepAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Same tolerance rule, against InfillPCellularFillAngleStep.
            profile.InfillPCellularFillAngleStepOver = (value == null || Math.Abs((double)value - profile.InfillPCellularFillAngleStep) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillPCellularFillAngleStepAsync(id, profile.InfillPCellularFillAngleStep, profile.InfillPCellularFillAngleStepOver);
        }
        public virtual async Task UpdateInfillPCellularSpeedAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Speed is an integer here and matches exactly, unlike the double coefficients above.
            profile.InfillPCellularSpeedOver = (value == profile.InfillPCellularSpeed) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillPCellularSpeedAsync(id, profile.InfillPCellularSpeed, profile.InfillPCellularSpeedOver);
        }
        public virtual async Task UpdateInset0ExtrusionMultPAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Inset0 settings follow the same pattern: doubles clear within 0.0001, integers clear
            // on an exact match.
            profile.Inset0ExtrusionMultPOver = (value == null || Math.Abs((double)value - profile.Inset0ExtrusionMultP) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInset0ExtrusionMultPAsync(id, profile.Inset0ExtrusionMultP, profile.Inset0ExtrusionMultPOver);
        }
        public virtual async Task UpdateInset0EWCoeffAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Same tolerance rule, against Inset0EWCoeff.
            profile.Inset0EWCoeffOver = (value == null || Math.Abs((double)value - profile.Inset0EWCoeff) < 0.0001) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInset0EWCoeffAsync(id, profile.Inset0EWCoeff, profile.Inset0EWCoeffOver);
        }
        public virtual async Task UpdateInset0CountAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile == null)
                throw new Exception("Can't read profile");

            // Count is an integer: base 2 with input 2 clears the override, and input 3 stores 3.
            profile.Inset0CountOver = (value == profile.Inset0Count) ? null : value;
            
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInset0CountAsync(id, profile.Inset0Count, profile.Inset0CountOver);
        }

        #endregion
    }
}
