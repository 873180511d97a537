/*
 * Stores per-profile overrides for a set of interface, support, macro-layer and travel settings,
 * with one method per setting, and every method follows the same read, compare, save and notify
 * sequence. Each method loads the profile by its scoped id through the repository and throws if
 * none is found. It then writes the requested value into the setting's paired "Over" property, or
 * clears that property to null when the value matches the profile's own base value. The profile is
 * saved through the repository, and only after the save does the hub service receive the base
 * value and the resulting override. Floating-point settings match within 0.0001, integer, boolean
 * and enum settings match exactly, and a null argument always leaves the override null.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura2.Aura.Models.Enums;
using MassTransit;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Services.SettingServices
{
    public partial class ProfileService
    {
        /// <summary>
        /// Sets or clears the override of an integer setting, in the shape every other method here
        /// repeats. Example: with a base of 40, a value of 40 leaves the override null, 45 stores
        /// 45, and null stores null.
        /// </summary>
        public virtual async Task UpdateInset0SpeedAsync(ScopedId id, int? value)
        {
            // The instance returned here is the one that is modified and passed back to the
            // repository below, so the read must succeed before anything changes.
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                // An unknown id ends the call with a general Exception before any write, so
                // neither the repository update nor the hub notification happens.
                throw new Exception("Can't read profile");
            }

            // When value is null the expression yields null on either branch, so passing null
            // resets the override just as passing the base value does.
            profile.Inset0SpeedOver = value == profile.Inset0Speed ? null: value;

            // Saving comes before the notification, so if this call throws, no hub listener is
            // told about a change that was not stored.
            await _profileRepository.UpdateAsync(profile);

            // Both the base and the override are sent, so a receiver has the pair without
            // reloading the profile; a null override here covers both an explicit reset and a
            // value equal to the base.
            _hubService.OnUpdateProfileInset0SpeedAsync(id, profile.Inset0Speed, profile.Inset0SpeedOver);
        }

        /// <summary>
        /// First of the double-valued settings, which compare against the base with a tolerance
        /// instead of ==, so any value within 0.0001 of the base counts as equal.
        /// </summary>
        public virtual async Task UpdateOuterContourExpansionAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // The null check must come first because value.Value throws on null; a null value then
            // takes the else branch and stores null. Example: base 0.5 and value 0.50004 differ by
            // 0.00004, below 0.0001, so the override is cleared; 0.5002 differs by 0.0002 and is
            // stored.
            profile.OuterContourExpansionOver = value != null && Math.Abs(value.Value - profile.OuterContourExpansion) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            // The hub receives the stored pair, which may be null even though a non-null value
            // came in that was close to the base.
            _hubService.OnUpdateProfileOuterContourExpansionAsync(id, profile.OuterContourExpansion, profile.OuterContourExpansionOver);
        }

        /// <summary>
        /// Uses the same tolerance rule as the outer contour expansion, applied to its own base and
        /// override pair.
        /// </summary>
        public virtual async Task UpdateHolesExpansionAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // Example: base 0.1 and value 0.10009 differ by 0.00009 and clear the override, while
            // 0.1001 differs by 0.0001, which is not strictly less than the tolerance, so it is
            // stored.
            profile.HolesExpansionOver = value != null && Math.Abs(value.Value - profile.HolesExpansion) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileHolesExpansionAsync(id, profile.HolesExpansion, profile.HolesExpansionOver);
        }

        /// <summary>
        /// Double-valued setting with the same 0.0001 tolerance; being virtual, like every method
        /// here, a subclass can replace the handling of this one setting alone.
        /// </summary>
        public virtual async Task UpdateFLExtrusionMultPAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // The comparison is against the base stored on the profile, not against the previous
            // override, so resending the current override value keeps it unless it also matches
            // the base.
            profile.FLExtrusionMultPOver = value != null && Math.Abs(value.Value - profile.FLExtrusionMultP) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileFLExtrusionMultPAsync(id, profile.FLExtrusionMultP, profile.FLExtrusionMultPOver);
        }

        /// <summary>
        /// Another tolerance-compared double setting, with the same read, compare, save and notify
        /// order as the others.
        /// </summary>
        public virtual async Task UpdateFLEWCoeffAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // A negative difference is handled by Math.Abs, so values just below the base clear
            // the override as readily as values just above it.
            profile.FLEWCoeffOver = value != null && Math.Abs(value.Value - profile.FLEWCoeff) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileFLEWCoeffAsync(id, profile.FLEWCoeff, profile.FLEWCoeffOver);
        }

        /// <summary>
        /// Double-valued setting compared within 0.0001 of its base.
        /// </summary>
        public virtual async Task UpdateFLThicknessAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // Example: base 0.2 and value 0.19995 differ by 0.00005 and clear the override; 0.25
            // is stored as given.
            profile.FLThicknessOver = value != null && Math.Abs(value.Value - profile.FLThickness) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileFLThicknessAsync(id, profile.FLThickness, profile.FLThicknessOver);
        }

        /// <summary>
        /// Integer setting compared exactly, with no tolerance, like the first method.
        /// </summary>
        public virtual async Task UpdateFLSpeedAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // Example: base 30 and value 30 clear the override; 31 is stored.
            profile.FLSpeedOver = value == profile.FLSpeed ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileFLSpeedAsync(id, profile.FLSpeed, profile.FLSpeedOver);
        }

        /// <summary>
        /// First of the boolean settings; the nullable bool compares exactly against the base flag.
        /// </summary>
        public virtual async Task UpdateGenerateSupportTopInterfaceAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // A value opposite to the base is stored, so false against a base of true keeps false
            // as the override; a matching flag or null leaves it null.
            profile.GenerateSupportTopInterfaceOver = value == profile.GenerateSupportTopInterface ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileGenerateSupportTopInterfaceAsync(id, profile.GenerateSupportTopInterface, profile.GenerateSupportTopInterfaceOver);
        }

        /// <summary>
        /// Boolean setting with the same exact match against its base as the top interface flag.
        /// </summary>
        public virtual async Task UpdateGenerateSupportBottomInterfaceAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // Example: base false and value true store true; value false clears the override.
            profile.GenerateSupportBottomInterfaceOver = value == profile.GenerateSupportBottomInterface ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileGenerateSupportBottomInterfaceAsync(id, profile.GenerateSupportBottomInterface, profile.GenerateSupportBottomInterfaceOver);
        }

        /// <summary>
        /// Integer count setting; any differing count, including zero or a negative number, is
        /// stored unchanged because nothing here checks the range.
        /// </summary>
        public virtual async Task UpdateSupportTopInterfaceLayerCountAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // Example: base 3 and value 3 clear the override; 0 is stored as 0.
            profile.SupportTopInterfaceLayerCountOver = value == profile.SupportTopInterfaceLayerCount ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileSupportTopInterfaceLayerCountAsync(id, profile.SupportTopInterfaceLayerCount, profile.SupportTopInterfaceLayerCountOver);
        }

        /// <summary>
        /// Integer count setting handled exactly like its top-interface counterpart.
        /// </summary>
        public virtual async Task UpdateSupportBottomInterfaceLayerCountAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.SupportBottomInterfaceLayerCountOver = value == profile.SupportBottomInterfaceLayerCount ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileSupportBottomInterfaceLayerCountAsync(id, profile.SupportBottomInterfaceLayerCount, profile.SupportBottomInterfaceLayerCountOver);
        }

        /// <summary>
        /// Double-valued setting compared within 0.0001 of its base.
        /// </summary>
        public virtual async Task UpdateSupportInterfaceExtrusionMultrPAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // The tolerance only decides whether the override is cleared; a stored value is kept
            // exactly as sent, not rounded to the tolerance.
            profile.SupportInterfaceExtrusionMultrPOver = value != null && Math.Abs(value.Value - profile.SupportInterfaceExtrusionMultrP) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileSupportInterfaceExtrusionMultrPAsync(id, profile.SupportInterfaceExtrusionMultrP, profile.SupportInterfaceExtrusionMultrPOver);
        }

        /// <summary>
        /// Integer setting compared exactly; there is no bound on the loop count accepted.
        /// </summary>
        public virtual async Task UpdateSupportInterfaceShellLoopsCountAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.SupportInterfaceShellLoopsCountOver = value == profile.SupportInterfaceShellLoopsCount ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileSupportInterfaceShellLoopsCountAsync(id, profile.SupportInterfaceShellLoopsCount, profile.SupportInterfaceShellLoopsCountOver);
        }

        /// <summary>
        /// Double-valued setting compared within 0.0001 of its base.
        /// </summary>
        public virtual async Task UpdateSupportInterfaceEWCoeffAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.SupportInterfaceEWCoeffOver = value != null && Math.Abs(value.Value - profile.SupportInterfaceEWCoeff) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileSupportInterfaceEWCoeffAsync(id, profile.SupportInterfaceEWCoeff, profile.SupportInterfaceEWCoeffOver);
        }

        /// <summary>
        /// Integer setting compared exactly; as with the other integer settings, the value is not
        /// limited to any range here.
        /// </summary>
        public virtual async Task UpdateSupportInterfaceFillDensityAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.SupportInterfaceFillDensityOver = value == profile.SupportInterfaceFillDensity ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileSupportInterfaceFillDensityAsync(id, profile.SupportInterfaceFillDensity, profile.SupportInterfaceFillDensityOver);
        }

        /// <summary>
        /// Integer setting compared exactly against its base.
        /// </summary>
        public virtual async Task UpdateSupportInterfaceSpeedAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.SupportInterfaceSpeedOver = value == profile.SupportInterfaceSpeed ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileSupportInterfaceSpeedAsync(id, profile.SupportInterfaceSpeed, profile.SupportInterfaceSpeedOver);
        }

        /// <summary>
        /// Enum setting; members are compared by their value, so choosing the same member as the
        /// base clears the override.
        /// </summary>
        public virtual async Task UpdateTreeInterfaceSupportInfillTypeAsync(ScopedId id, TreeInterfaceSupportInfillType? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // A value outside the named members would still be compared and stored, since nothing
            // here checks that it is defined.
            profile.TreeInterfaceSupportInfillTypeOver = value == profile.TreeInterfaceSupportInfillType ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileTreeInterfaceSupportInfillTypeAsync(id, profile.TreeInterfaceSupportInfillType, profile.TreeInterfaceSupportInfillTypeOver);
        }

        /// <summary>
        /// Double-valued setting compared within 0.0001 of its base.
        /// </summary>
        public virtual async Task UpdateMacroLayerHeightAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // Example: base 0.3 and value 0.30001 clear the override; 0.32 is stored.
            profile.MacroLayerHeightOver = value != null && Math.Abs(value.Value - profile.MacroLayerHeight) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileMacroLayerHeightAsync(id, profile.MacroLayerHeight, profile.MacroLayerHeightOver);
        }

        /// <summary>
        /// Integer setting compared exactly; this method stores only its own override and
        /// recomputes none of the related settings.
        /// </summary>
        public virtual async Task UpdateInset0RatioToMacroAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.Inset0RatioToMacroOver = value == profile.Inset0RatioToMacro ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInset0RatioToMacroAsync(id, profile.Inset0RatioToMacro, profile.Inset0RatioToMacroOver);
        }

        /// <summary>
        /// Integer setting with the same exact comparison against its base.
        /// </summary>
        public virtual async Task UpdateInsetXPRatioToMacroAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.InsetXPRatioToMacroOver = value == profile.InsetXPRatioToMacro ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInsetXPRatioToMacroAsync(id, profile.InsetXPRatioToMacro, profile.InsetXPRatioToMacroOver);
        }

        /// <summary>
        /// Integer setting compared exactly against its base.
        /// </summary>
        public virtual async Task UpdateInfillRatioToMacroAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.InfillRatioToMacroOver = value == profile.InfillRatioToMacro ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillRatioToMacroAsync(id, profile.InfillRatioToMacro, profile.InfillRatioToMacroOver);
        }

        /// <summary>
        /// Integer setting compared exactly against its base.
        /// </summary>
        public virtual async Task UpdateSupportThickRatioToMacroAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.SupportThickRatioToMacroOver = value == profile.SupportThickRatioToMacro ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileSupportThickRatioToMacroAsync(id, profile.SupportThickRatioToMacro, profile.SupportThickRatioToMacroOver);
        }

        /// <summary>
        /// Boolean flag with an exact match against the base flag.
        /// </summary>
        public virtual async Task UpdateDoZHopAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.DoZHopOver = value == profile.DoZHop ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileDoZHopAsync(id, profile.DoZHop, profile.DoZHopOver);
        }

        /// <summary>
        /// Boolean flag with an exact match against the base flag.
        /// </summary>
        public virtual async Task UpdateDoAvoidCrossingPerimetersAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.DoAvoidCrossingPerimetersOver = value == profile.DoAvoidCrossingPerimeters ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileDoAvoidCrossingPerimetersAsync(id, profile.DoAvoidCrossingPerimeters, profile.DoAvoidCrossingPerimetersOver);
        }

        /// <summary>
        /// Double-valued setting compared within 0.0001 of its base.
        /// </summary>
        public virtual async Task UpdateAvoidCrossingInnerOffsetCoeffAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.AvoidCrossingInnerOffsetCoeffOver = value != null && Math.Abs(value.Value - profile.AvoidCrossingInnerOffsetCoeff) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileAvoidCrossingInnerOffsetCoeffAsync(id, profile.AvoidCrossingInnerOffsetCoeff, profile.AvoidCrossingInnerOffsetCoeffOver);
        }

        /// <summary>
        /// Double-valued setting matched with the same tolerance as the inner offset coefficient,
        /// but against its own base.
        /// </summary>
        public virtual async Task UpdateAvoidCrossingOuterOffsetCoeffAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.AvoidCrossingOuterOffsetCoeffOver = value != null && Math.Abs(value.Value - profile.AvoidCrossingOuterOffsetCoeff) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileAvoidCrossingOuterOffsetCoeffAsync(id, profile.AvoidCrossingOuterOffsetCoeff, profile.AvoidCrossingOuterOffsetCoeffOver);
        }

        /// <summary>
        /// Boolean flag; a matching flag or null clears the override.
        /// </summary>
        public virtual async Task UpdateDoRetractOnlyWhenCrossingPerimetersAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.DoRetractOnlyWhenCrossingPerimetersOver = value == profile.DoRetractOnlyWhenCrossingPerimeters ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileDoRetractOnlyWhenCrossingPerimetersAsync(id, profile.DoRetractOnlyWhenCrossingPerimeters, profile.DoRetractOnlyWhenCrossingPerimetersOver);
        }

        /// <summary>
        /// Boolean flag; a matching flag or null clears the override.
        /// </summary>
        public virtual async Task UpdateDoRetractOnLayerChangeAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.DoRetractOnLayerChangeOver = value == profile.DoRetractOnLayerChange ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileDoRetractOnLayerChangeAsync(id, profile.DoRetractOnLayerChange, profile.DoRetractOnLayerChangeOver);
        }

        /// <summary>
        /// Boolean flag; a matching flag or null clears the override.
        /// </summary>
        public virtual async Task UpdateDoCoastAtEndAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.DoCoastAtEndOver = value == profile.DoCoastAtEnd ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileDoCoastAtEndAsync(id, profile.DoCoastAtEnd, profile.DoCoastAtEndOver);
        }

        /// <summary>
        /// Boolean flag; a matching flag or null clears the override.
        /// </summary>
        public virtual async Task UpdateDoWipeNozzleAsync(ScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            profile.DoWipeNozzleOver = value == profile.DoWipeNozzle ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileDoWipeNozzleAsync(id, profile.DoWipeNozzle, profile.DoWipeNozzleOver);
        }

        /// <summary>
        /// Double-valued setting compared within 0.0001 of its base.
        /// </summary>
        public virtual async Task UpdateInfillExtensionIntoPerimetersAsync(ScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // Example: base 0 and value 0.00005 clear the override; a value of 0.001 is stored.
            profile.InfillExtensionIntoPerimetersOver = value != null && Math.Abs(value.Value - profile.InfillExtensionIntoPerimeters) < 0.0001 ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillExtensionIntoPerimetersAsync(id, profile.InfillExtensionIntoPerimeters, profile.InfillExtensionIntoPerimetersOver);
        }

        /// <summary>
        /// Integer setting compared exactly, the last of the per-setting methods in this part of
        /// the class.
        /// </summary>
        public virtual async Task UpdateMinLayerTimeForSlowingAsync(ScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't read profile");
            }

            // Example: base 10 and value 10 clear the override; 15 is stored.
            profile.MinLayerTimeForSlowingOver = value == profile.MinLayerTimeForSlowing ? null : value;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileMinLayerTimeForSlowingAsync(id, profile.MinLayerTimeForSlowing, profile.MinLayerTimeForSlowingOver);
        }
    }
}
