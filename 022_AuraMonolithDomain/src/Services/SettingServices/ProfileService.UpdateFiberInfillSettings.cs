/*
 * Stores per-profile overrides for fiber, infill, inset, perimeter and skirt settings, one setting
 * per method. Each method follows the same path. It reads the profile by its scoped id from
 * _profileRepository and derives the matching Over field from the incoming value and the profile's
 * base value. It then writes the profile back and passes the id, the base value and the override
 * to a matching _hubService notification. An input equal to the base (within 0.0001 for doubles,
 * exact for the other types), or a null input, stores a null override rather than a copy of the
 * base.
 */
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura2.Aura.Models.Enums;
using System;
using System.Threading.Tasks;
using ApiScopedId = Aura.API.Contract.ScopedId;
using ApiProfile = Aura.Monolith.Domain.Entities.Profile;

namespace Aura.Monolith.Domain.Services.SettingServices
{
    public partial class ProfileService
    {
        /// <summary>
        /// Handles FiberStartLength with the four steps every method here repeats in the same
        /// order: read, derive the override, save, notify. A change to the pattern usually has to
        /// be made in all of them, and the method is virtual, so a subclass can replace one
        /// setting's handling alone.
        /// </summary>
        public virtual async Task UpdateFiberStartLengthAsync(ApiScopedId id, double? value)
        {
            // A null result from the repository becomes a plain Exception, so for an unknown id
            // nothing is written and no notification is sent.
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            // Doubles are compared with a 0.0001 tolerance instead of ==, so small rounding
            // differences do not create an override. With a base of 2.5, an input of 2.50005
            // differs by 0.00005 and stores null, while 2.6 differs by 0.1 and stores 2.6. A null
            // input fails HasValue, and the else branch returns that null, which clears any
            // earlier override.
            profile.FiberStartLengthOver = value.HasValue && Math.Abs(value.Value - profile.FiberStartLength) < 0.0001 ? null : value;
            // The save comes before the hub call, so a notification only follows a completed
            // write; if UpdateAsync throws, the hub is not called.
            await _profileRepository.UpdateAsync(profile);
            // The notification carries both the base value and the resulting override, so a
            // receiver gets the full state of the setting without reading the profile again.
            _hubService.OnUpdateProfileFiberStartLengthAsync(id, profile.FiberStartLength, profile.FiberStartLengthOver);
        }
        /// <summary>
        /// Uses the same tolerance rule as FiberStartLength, with FiberSlowLength as the base.
        /// </summary>
        public virtual async Task UpdateFiberSlowLengthAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.FiberSlowLengthOver = value.HasValue && Math.Abs(value.Value - profile.FiberSlowLength) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileFiberSlowLengthAsync(id, profile.FiberSlowLength, profile.FiberSlowLengthOver);
        }
        /// <summary>
        /// Uses the same tolerance rule, with FiberTensionLength as the base.
        /// </summary>
        public virtual async Task UpdateFiberTensionLengthAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.FiberTensionLengthOver = value.HasValue && Math.Abs(value.Value - profile.FiberTensionLength) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileFiberTensionLengthAsync(id, profile.FiberTensionLength, profile.FiberTensionLengthOver);
        }
        /// <summary>
        /// Uses the same tolerance rule, with FiberTensionFeedrate as the base.
        /// </summary>
        public virtual async Task UpdateFiberTensionFeedrateAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.FiberTensionFeedrateOver = value.HasValue && Math.Abs(value.Value - profile.FiberTensionFeedrate) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileFiberTensionFeedrateAsync(id, profile.FiberTensionFeedrate, profile.FiberTensionFeedrateOver);
        }
        /// <summary>
        /// Uses the same tolerance rule, with FiberTensionReleaseFraction as the base.
        /// </summary>
        public virtual async Task UpdateFiberTensionReleaseFractionAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            // The tolerance is absolute, not relative. With a base of 0.5, any input strictly
            // between 0.4999 and 0.5001 stores null, and 0.51 is stored as an override.
            profile.FiberTensionReleaseFractionOver = value.HasValue && Math.Abs(value.Value - profile.FiberTensionReleaseFraction) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileFiberTensionReleaseFractionAsync(id, profile.FiberTensionReleaseFraction, profile.FiberTensionReleaseFractionOver);
        }
        /// <summary>
        /// Uses the same tolerance rule, with FiberAfterCutExtrusionMultP as the base.
        /// </summary>
        public virtual async Task UpdateFiberAfterCutExtrusionMultPAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.FiberAfterCutExtrusionMultPOver = value.HasValue && Math.Abs(value.Value - profile.FiberAfterCutExtrusionMultP) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileFiberAfterCutExtrusionMultPAsync(id, profile.FiberAfterCutExtrusionMultP, profile.FiberAfterCutExtrusionMultPOver);
        }
        /// <summary>
        /// Booleans and the other non-double settings from here on use exact equality instead of a
        /// tolerance.
        /// </summary>
        public virtual async Task UpdateGenerateFiberInfillAsync(ApiScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            // The bool? input is compared with lifted equality. True against a base of true stores
            // null, and false against a base of true stores false. A null input ends up null
            // through either branch of the conditional.
            profile.GenerateFiberInfillOver = value == profile.GenerateFiberInfill ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateFiberInfillAsync(id, profile.GenerateFiberInfill, profile.GenerateFiberInfillOver);
        }
        /// <summary>
        /// Handles the FiberInfillType choice with the same exact-match rule.
        /// </summary>
        public virtual async Task UpdateInfillFTypeAsync(ApiScopedId id, FiberInfillType? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            // Enum values match only when they are the same member. Any other member is stored as
            // the override, and null clears it.
            profile.InfillFTypeOver = value == profile.InfillFType ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTypeAsync(id, profile.InfillFType, profile.InfillFTypeOver);
        }
        /// <summary>
        /// The integer settings use exact equality. With a base InfillFRhombicFillDensity of 30, an
        /// input of 30 stores null and 35 stores 35.
        /// </summary>
        public virtual async Task UpdateInfillFRhombicFillDensityAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFRhombicFillDensityOver = value == profile.InfillFRhombicFillDensity ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFRhombicFillDensityAsync(id, profile.InfillFRhombicFillDensity, profile.InfillFRhombicFillDensityOver);
        }
        /// <summary>
        /// Handles the first rib angle of the Rhombic group, which is an integer, so an angle
        /// counts as the base only when it matches exactly.
        /// </summary>
        public virtual async Task UpdateInfillFRhombicFirstRibAngleAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFRhombicFirstRibAngleOver = value == profile.InfillFRhombicFirstRibAngle ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFRhombicFirstRibAngleAsync(id, profile.InfillFRhombicFirstRibAngle, profile.InfillFRhombicFirstRibAngleOver);
        }
        /// <summary>
        /// Handles the second rib angle of the Rhombic group with the same exact integer comparison
        /// as the first.
        /// </summary>
        public virtual async Task UpdateInfillFRhombicSecondRibAngleAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFRhombicSecondRibAngleOver = value == profile.InfillFRhombicSecondRibAngle ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFRhombicSecondRibAngleAsync(id, profile.InfillFRhombicSecondRibAngle, profile.InfillFRhombicSecondRibAngleOver);
        }
        /// <summary>
        /// The Anisogrid group starts here: density, fill angle and ribs angle, each with its own
        /// Over field and hub notification.
        /// </summary>
        public virtual async Task UpdateInfillFAnisogridFillDensityAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFAnisogridFillDensityOver = value == profile.InfillFAnisogridFillDensity ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFAnisogridFillDensityAsync(id, profile.InfillFAnisogridFillDensity, profile.InfillFAnisogridFillDensityOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InfillFAnisogridFillAngle as the base.
        /// </summary>
        public virtual async Task UpdateInfillFAnisogridFillAngleAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFAnisogridFillAngleOver = value == profile.InfillFAnisogridFillAngle ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFAnisogridFillAngleAsync(id, profile.InfillFAnisogridFillAngle, profile.InfillFAnisogridFillAngleOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InfillFAnisogridRibsAngle as the base.
        /// </summary>
        public virtual async Task UpdateInfillFAnisogridRibsAngleAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFAnisogridRibsAngleOver = value == profile.InfillFAnisogridRibsAngle ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFAnisogridRibsAngleAsync(id, profile.InfillFAnisogridRibsAngle, profile.InfillFAnisogridRibsAngleOver);
        }
        /// <summary>
        /// The Isogrid group has density and fill angle, handled the same way as the Anisogrid
        /// settings.
        /// </summary>
        public virtual async Task UpdateInfillFIsogridFillDensityAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFIsogridFillDensityOver = value == profile.InfillFIsogridFillDensity ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFIsogridFillDensityAsync(id, profile.InfillFIsogridFillDensity, profile.InfillFIsogridFillDensityOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InfillFIsogridFillAngle as the base.
        /// </summary>
        public virtual async Task UpdateInfillFIsogridFillAngleAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFIsogridFillAngleOver = value == profile.InfillFIsogridFillAngle ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFIsogridFillAngleAsync(id, profile.InfillFIsogridFillAngle, profile.InfillFIsogridFillAngleOver);
        }
        /// <summary>
        /// The Tetragrid group has density plus three angles: fill, ribs and side.
        /// </summary>
        public virtual async Task UpdateInfillFTetragridFillDensityAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFTetragridFillDensityOver = value == profile.InfillFTetragridFillDensity ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTetragridFillDensityAsync(id, profile.InfillFTetragridFillDensity, profile.InfillFTetragridFillDensityOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InfillFTetragridFillAngle as the base.
        /// </summary>
        public virtual async Task UpdateInfillFTetragridFillAngleAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFTetragridFillAngleOver = value == profile.InfillFTetragridFillAngle ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTetragridFillAngleAsync(id, profile.InfillFTetragridFillAngle, profile.InfillFTetragridFillAngleOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InfillFTetragridRibsAngle as the base.
        /// </summary>
        public virtual async Task UpdateInfillFTetragridRibsAngleAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFTetragridRibsAngleOver = value == profile.InfillFTetragridRibsAngle ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTetragridRibsAngleAsync(id, profile.InfillFTetragridRibsAngle, profile.InfillFTetragridRibsAngleOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InfillFTetragridSideAngle as the base.
        /// </summary>
        public virtual async Task UpdateInfillFTetragridSideAngleAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFTetragridSideAngleOver = value == profile.InfillFTetragridSideAngle ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTetragridSideAngleAsync(id, profile.InfillFTetragridSideAngle, profile.InfillFTetragridSideAngleOver);
        }
        /// <summary>
        /// Takes a plain string, which is passed through as given and not parsed or checked here.
        /// </summary>
        public virtual async Task UpdateInfillFSolidAngleListAsync(ApiScopedId id, string value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            // String == compares contents ordinally. An input that differs from
            // InfillFSolidAngleList only by an extra space or a letter's case is therefore stored
            // as an override. A null input stores null, as it does for the other types.
            profile.InfillFSolidAngleListOver = value == profile.InfillFSolidAngleList ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFSolidAngleListAsync(id, profile.InfillFSolidAngleList, profile.InfillFSolidAngleListOver);
        }
        /// <summary>
        /// Handles the AnisogridRibPlacement enum with the same member-for-member match as the
        /// infill type.
        /// </summary>
        public virtual async Task UpdateInfillFAnisogridRibPlacementAsync(ApiScopedId id, AnisogridRibPlacement? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InfillFAnisogridRibPlacementOver = value == profile.InfillFAnisogridRibPlacement ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFAnisogridRibPlacementAsync(id, profile.InfillFAnisogridRibPlacement, profile.InfillFAnisogridRibPlacementOver);
        }
        /// <summary>
        /// Handles the GenerateFiberPerimeters flag with the same lifted bool? comparison as
        /// GenerateFiberInfill.
        /// </summary>
        public virtual async Task UpdateGenerateFiberPerimetersAsync(ApiScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.GenerateFiberPerimetersOver = value == profile.GenerateFiberPerimeters ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateFiberPerimetersAsync(id, profile.GenerateFiberPerimeters, profile.GenerateFiberPerimetersOver);
        }
        /// <summary>
        /// The inset counts are integers with exact comparison. With a base InsetFOuterCount of 2,
        /// an input of 2 clears the override and 3 stores 3.
        /// </summary>
        public virtual async Task UpdateInsetFOuterCountAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InsetFOuterCountOver = value == profile.InsetFOuterCount ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetFOuterCountAsync(id, profile.InsetFOuterCount, profile.InsetFOuterCountOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InsetFInnerCount as the base.
        /// </summary>
        public virtual async Task UpdateInsetFInnerCountAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InsetFInnerCountOver = value == profile.InsetFInnerCount ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetFInnerCountAsync(id, profile.InsetFInnerCount, profile.InsetFInnerCountOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InsetXPOuterWithFiberCount as the base.
        /// </summary>
        public virtual async Task UpdateInsetXPOuterWithFiberCountAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InsetXPOuterWithFiberCountOver = value == profile.InsetXPOuterWithFiberCount ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXPOuterWithFiberCountAsync(id, profile.InsetXPOuterWithFiberCount, profile.InsetXPOuterWithFiberCountOver);
        }
        /// <summary>
        /// Uses the same exact-match rule, with InsetXPInnerWithFiberCount as the base.
        /// </summary>
        public virtual async Task UpdateInsetXPInnerWithFiberCountAsync(ApiScopedId id, int? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InsetXPInnerWithFiberCountOver = value == profile.InsetXPInnerWithFiberCount ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXPInnerWithFiberCountAsync(id, profile.InsetXPInnerWithFiberCount, profile.InsetXPInnerWithFiberCountOver);
        }
        /// <summary>
        /// Double settings use the 0.0001 tolerance again from here on, starting with InsetXFEW.
        /// </summary>
        public virtual async Task UpdateInsetXFEWAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InsetXFEWOver = value.HasValue && Math.Abs(value.Value - profile.InsetXFEW) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXFEWAsync(id, profile.InsetXFEW, profile.InsetXFEWOver);
        }
        /// <summary>
        /// The tolerance is applied to the raw number, whatever scale it uses. With a base
        /// InsetXFExtrusionFPercent of 100, only inputs strictly between 99.9999 and 100.0001 store
        /// null.
        /// </summary>
        public virtual async Task UpdateInsetXFExtrusionFPercentAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InsetXFExtrusionFPercentOver = value.HasValue && Math.Abs(value.Value - profile.InsetXFExtrusionFPercent) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXFExtrusionFPercentAsync(id, profile.InsetXFExtrusionFPercent, profile.InsetXFExtrusionFPercentOver);
        }
        /// <summary>
        /// Uses the same tolerance rule, with InsetXFSpeedCoeff as the base.
        /// </summary>
        public virtual async Task UpdateInsetXFSpeedCoeffAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.InsetXFSpeedCoeffOver = value.HasValue && Math.Abs(value.Value - profile.InsetXFSpeedCoeff) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXFSpeedCoeffAsync(id, profile.InsetXFSpeedCoeff, profile.InsetXFSpeedCoeffOver);
        }
        /// <summary>
        /// Uses the same tolerance rule, with MinimumPerimeterLength as the base.
        /// </summary>
        public virtual async Task UpdateMinimumPerimeterLengthAsync(ApiScopedId id, double? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.MinimumPerimeterLengthOver = value.HasValue && Math.Abs(value.Value - profile.MinimumPerimeterLength) < 0.0001 ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileMinimumPerimeterLengthAsync(id, profile.MinimumPerimeterLength, profile.MinimumPerimeterLengthOver);
        }
        /// <summary>
        /// Handles GenerateSkirt with the same lifted bool? comparison as the other flags: a match
        /// with the base or a null input stores null, and anything else is stored.
        /// </summary>
        public virtual async Task UpdateGenerateSkirtAsync(ApiScopedId id, bool? value)
        {
            var profile = await _profileRepository.ReadByIdAsync(id) ?? throw new Exception("Can't read profile");
            profile.GenerateSkirtOver = value == profile.GenerateSkirt ? null : value;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateSkirtAsync(id, profile.GenerateSkirt, profile.GenerateSkirtOver);
        }
    }
}
