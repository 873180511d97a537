/*
 * Each method sets or clears one profile's override for a single skirt, solid infill, support or
 * wipe tower setting. Every method follows the same sequence: load the profile by id, throw if it
 * is missing, and compute the override from the incoming value and the profile's base value. It
 * then saves the profile and reports the base value and the resulting override to the hub service.
 * An override is kept only when it differs from the base value; otherwise it is reset to null, so
 * sending the base value or null both clear it. Most double settings compare within a 0.0001
 * tolerance, while the int, bool and enum settings and a few doubles compare exactly. Only the
 * classic support expansion setting range-checks its input, and it does so before anything is
 * written.
 */
using System;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;

namespace Aura.Monolith.Domain.Services.SettingServices;

public partial class ProfileService
{
    /// <summary>
    /// Stores a skirt extrusion multiplier override for the profile, or clears it when value is
    /// null or within 0.0001 of the base value.
    /// </summary>
    public virtual async Task UpdateSkirtExtrusionMultPAsync(ScopedId id, double? value)
    {
        // Every method loads the whole profile through this call, always passing false as the
        // second argument, and writes the same object back after changing one override field.
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        // A missing profile ends the call with a plain Exception, before any field is touched or
        // any hub notification is sent.
        if (profile == null)
            throw new Exception("Can't read profile");
        // The override holds only a real difference from the base value. With a base of 0.4, a
        // value of 0.40005 differs by 0.00005, which is under 0.0001, so the override becomes
        // null. A value of 0.5 differs by 0.1 and is stored. A null value fails HasValue and also
        // clears the override.
        profile.SkirtExtrusionMultPOver =
            value.HasValue && !(Math.Abs(value.Value - profile.SkirtExtrusionMultP) < 0.0001) ? value : default;
        // Saving happens before the hub call, so if UpdateAsync throws, no notification goes out
        // for a change that was not stored.
        await _profileRepository.UpdateAsync(profile);
        // The hub gets the unchanged base value together with the new override, which may be null.
        // A listener can take the override when present and the base value otherwise to find the
        // value in effect.
        _hubService.OnUpdateProfileSkirtExtrusionMultPAsync(id, profile.SkirtExtrusionMultP, profile.SkirtExtrusionMultPOver);
    }

    public virtual async Task UpdateSkirtDistanceAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // Applies the same 0.0001 tolerance as the other double settings. A skirt distance equal
        // to the base, or one that differs only by rounding noise, leaves no override.
        profile.SkirtDistanceOver =
            value.HasValue && !(Math.Abs(value.Value - profile.SkirtDistance) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSkirtDistanceAsync(id, profile.SkirtDistance, profile.SkirtDistanceOver);
    }

    /// <summary>
    /// Integer settings need no tolerance, so the override is chosen by plain inequality of the
    /// nullable value.
    /// </summary>
    public virtual async Task UpdateSkirtLoopsAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // Lifted comparison on int? applies here. With a base of 2, a value of 3 is stored and a
        // value of 2 gives null. A null value compares unequal to 2, so null itself is assigned
        // and the override is cleared as well.
        profile.SkirtLoopsOver = value != profile.SkirtLoops ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSkirtLoopsAsync(id, profile.SkirtLoops, profile.SkirtLoopsOver);
    }

    public virtual async Task UpdateInfillFSolidEWAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // Uses the same tolerance rule as the other double overrides. Only the target field and
        // the matching hub event differ from those methods.
        profile.InfillFSolidEWOver =
            value.HasValue && !(Math.Abs(value.Value - profile.InfillFSolidEW) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileInfillFSolidEWAsync(id, profile.InfillFSolidEW, profile.InfillFSolidEWOver);
    }

    public virtual async Task UpdateInfillFSolidExtrusionFPercentAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.InfillFSolidExtrusionFPercentOver =
            value.HasValue && !(Math.Abs(value.Value - profile.InfillFSolidExtrusionFPercent) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileInfillFSolidExtrusionFPercentAsync(id, profile.InfillFSolidExtrusionFPercent, profile.InfillFSolidExtrusionFPercentOver);
    }

    public virtual async Task UpdateInfillFSolidSpeedCoeffAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // A speed coefficient within 0.0001 of the base is treated as the base and clears the
        // override, so an override never sits just beside its base value.
        profile.InfillFSolidSpeedCoeffOver =
            value.HasValue && !(Math.Abs(value.Value - profile.InfillFSolidSpeedCoeff) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileInfillFSolidSpeedCoeffAsync(id, profile.InfillFSolidSpeedCoeff, profile.InfillFSolidSpeedCoeffOver);
    }

    public virtual async Task UpdateInfillFSolidMinSegmentLengthAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.InfillFSolidMinSegmentLengthOver =
            value.HasValue && !(Math.Abs(value.Value - profile.InfillFSolidMinSegmentLength) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileInfillFSolidMinSegmentLengthAsync(id, profile.InfillFSolidMinSegmentLength, profile.InfillFSolidMinSegmentLengthOver);
    }

    public virtual async Task UpdateInfillFSolidExtendIntoPerimetersAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.InfillFSolidExtendIntoPerimetersOver =
            value.HasValue && !(Math.Abs(value.Value - profile.InfillFSolidExtendIntoPerimeters) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileInfillFSolidExtendIntoPerimetersAsync(id, profile.InfillFSolidExtendIntoPerimeters, profile.InfillFSolidExtendIntoPerimetersOver);
    }

    /// <summary>
    /// Stores or clears the bottom and top layer count override using exact integer comparison,
    /// following the pattern of the other int settings.
    /// </summary>
    public virtual async Task UpdateInfillSBottomTopLayerCountAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // A value equal to the base count, or null, leaves the override null. Any other count,
        // including zero or a negative number, is stored as given, because no range check is made.
        profile.InfillSBottomTopLayerCountOver = value != profile.InfillSBottomTopLayerCount ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileInfillSBottomTopLayerCountAsync(id, profile.InfillSBottomTopLayerCount, profile.InfillSBottomTopLayerCountOver);
    }

    /// <summary>
    /// Boolean overrides exist only when they flip the base flag. With a base of true, a value of
    /// false is stored, while true or null clears it.
    /// </summary>
    public virtual async Task UpdateInfillPSolidDoThinLayersOnTopAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.InfillPSolidDoThinLayersOnTopOver = value != profile.InfillPSolidDoThinLayersOnTop ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileInfillPSolidDoThinLayersOnTopAsync(id, profile.InfillPSolidDoThinLayersOnTop, profile.InfillPSolidDoThinLayersOnTopOver);
    }

    public virtual async Task UpdateGenerateSupportAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // Exact comparison suits bool?. This override is therefore either null or the opposite of
        // GenerateSupport.
        profile.GenerateSupportOver = value != profile.GenerateSupport ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileGenerateSupportAsync(id, profile.GenerateSupport, profile.GenerateSupportOver);
    }

    public virtual async Task UpdateSupportExtrusionMultPAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.SupportExtrusionMultPOver =
            value.HasValue && !(Math.Abs(value.Value - profile.SupportExtrusionMultP) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportExtrusionMultPAsync(id, profile.SupportExtrusionMultP, profile.SupportExtrusionMultPOver);
    }

    public virtual async Task UpdateSupportEWCoeffAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.SupportEWCoeffOver =
            value.HasValue && !(Math.Abs(value.Value - profile.SupportEWCoeff) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportEWCoeffAsync(id, profile.SupportEWCoeff, profile.SupportEWCoeffOver);
    }

    /// <summary>
    /// Enum overrides compare by exact enum value. A value equal to the base fill type, or null,
    /// clears the override.
    /// </summary>
    public virtual async Task UpdateSupportFillTypeAsync(ScopedId id, Aura2.Aura.Models.Enums.SupportInfillType? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // A nullable enum uses lifted inequality in the same way as int? and bool?, so null always
        // resets the override.
        profile.SupportFillTypeOver = value != profile.SupportFillType ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportFillTypeAsync(id, profile.SupportFillType, profile.SupportFillTypeOver);
    }

    /// <summary>
    /// Unlike most double settings here, fill density is compared exactly, without the 0.0001
    /// tolerance.
    /// </summary>
    public virtual async Task UpdateSupportFillDensityAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // Exact double comparison means near-equal values still count as different. With a base of
        // 0.3, a value computed as 0.1 + 0.2 is not exactly 0.3 in binary doubles, so it is stored
        // as an override.
        profile.SupportFillDensityOver = value != profile.SupportFillDensity ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportFillDensityAsync(id, profile.SupportFillDensity, profile.SupportFillDensityOver);
    }

    public virtual async Task UpdateClassicSupportBaseFillAngleAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The base fill angle is also compared exactly. Only a bit-identical double, or null,
        // clears the override.
        profile.ClassicSupportBaseFillAngleOver = value != profile.ClassicSupportBaseFillAngle ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileClassicSupportBaseFillAngleAsync(id, profile.ClassicSupportBaseFillAngle, profile.ClassicSupportBaseFillAngleOver);
    }

    public virtual async Task UpdateSupportShellLoopsCountAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.SupportShellLoopsCountOver = value != profile.SupportShellLoopsCount ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportShellLoopsCountAsync(id, profile.SupportShellLoopsCount, profile.SupportShellLoopsCountOver);
    }

    public virtual async Task UpdateSupportSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The support speed is an int?, so a value equal to the base speed resets the override and
        // any other value is saved unchanged.
        profile.SupportSpeedOver = value != profile.SupportSpeed ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportSpeedAsync(id, profile.SupportSpeed, profile.SupportSpeedOver);
    }

    public virtual async Task UpdateSupportDoAirgapsAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.SupportDoAirgapsOver = value != profile.SupportDoAirgaps ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportDoAirgapsAsync(id, profile.SupportDoAirgaps, profile.SupportDoAirgapsOver);
    }

    /// <summary>
    /// The top air gap is an int? and uses exact comparison, whereas the bottom gap below is a
    /// double?. The two gap settings follow different comparison rules.
    /// </summary>
    public virtual async Task UpdateSupportAirGapTopAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.SupportAirGapTopOver = value != profile.SupportAirGapTop ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportAirGapTopAsync(id, profile.SupportAirGapTop, profile.SupportAirGapTopOver);
    }

    public virtual async Task UpdateSupportAirGapBottomAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The bottom air gap is a double compared exactly, so it follows the fill density rule
        // rather than the tolerance rule.
        profile.SupportAirGapBottomOver = value != profile.SupportAirGapBottom ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSupportAirGapBottomAsync(id, profile.SupportAirGapBottom, profile.SupportAirGapBottomOver);
    }

    public virtual async Task UpdateClassicSupportXYDistanceAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The XY distance goes back to the 0.0001 tolerance used by most double settings in this
        // class.
        profile.ClassicSupportXYDistanceOver =
            value.HasValue && !(Math.Abs(value.Value - profile.ClassicSupportXYDistance) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileClassicSupportXYDistanceAsync(id, profile.ClassicSupportXYDistance, profile.ClassicSupportXYDistanceOver);
    }

    /// <summary>
    /// This is the only method here that validates its input. Values outside the expansion limits
    /// are rejected before the override is computed.
    /// </summary>
    public virtual async Task UpdateClassicSupportExpansionAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // A new limits object is built on each call, and only its ClassicSupportExpansion range is
        // read for this check.
        var limit = new Aura.Models.Limits.ProfileLimits().ClassicSupportExpansion;
        // The check runs only when a value is given, so null can still clear the override. NaN and
        // infinities fail double.IsFinite and are rejected even though range comparisons with NaN
        // are false. Finite values below Min or above Max are rejected too. Because the profile is
        // read first, a missing profile reports its own exception before any range error.
        if (value.HasValue && (!double.IsFinite(value.Value) || value.Value < limit.Min || value.Value > limit.Max))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Classic support expansion must be between {limit.Min} and {limit.Max} mm.");
        // A value reaching this line is finite and within the limits. The usual tolerance rule
        // then decides whether it is stored or cleared.
        profile.ClassicSupportExpansionOver =
            value.HasValue && !(Math.Abs(value.Value - profile.ClassicSupportExpansion) < 0.0001) ? value : default;
        // Because validation throws before this save, an out-of-range expansion never reaches the
        // repository or the hub.
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileClassicSupportExpansionAsync(id, profile.ClassicSupportExpansion, profile.ClassicSupportExpansionOver);
    }

    public virtual async Task UpdateSelfSupportDistanceCoeffAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The self-support distance coefficient follows the tolerance rule, so coefficients within
        // 0.0001 of the base leave no override.
        profile.SelfSupportDistanceCoeffOver =
            value.HasValue && !(Math.Abs(value.Value - profile.SelfSupportDistanceCoeff) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileSelfSupportDistanceCoeffAsync(id, profile.SelfSupportDistanceCoeff, profile.SelfSupportDistanceCoeffOver);
    }

    public virtual async Task UpdateGenerateInternalSupportAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The internal support flag override is either null or the negation of the base flag, as
        // with the other bool settings.
        profile.GenerateInternalSupportOver = value != profile.GenerateInternalSupport ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileGenerateInternalSupportAsync(id, profile.GenerateInternalSupport, profile.GenerateInternalSupportOver);
    }

    public virtual async Task UpdateGenerateWipeTowerAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // Only a value that differs from the base wipe tower flag is kept. This method does not
        // touch the tower position, size or loop overrides.
        profile.GenerateWipeTowerOver = value != profile.GenerateWipeTower ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileGenerateWipeTowerAsync(id, profile.GenerateWipeTower, profile.GenerateWipeTowerOver);
    }

    public virtual async Task UpdateWipeTowerPosXAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The X position override follows the tolerance rule. A base of 10.0 and a value of
        // 10.00004 clear it, while 12.0 is stored. No bound is applied to the position.
        profile.WipeTowerPosXOver =
            value.HasValue && !(Math.Abs(value.Value - profile.WipeTowerPosX) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileWipeTowerPosXAsync(id, profile.WipeTowerPosX, profile.WipeTowerPosXOver);
    }

    public virtual async Task UpdateWipeTowerPosYAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The Y position is handled separately from X, so each axis can have its own override or
        // none.
        profile.WipeTowerPosYOver =
            value.HasValue && !(Math.Abs(value.Value - profile.WipeTowerPosY) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileWipeTowerPosYAsync(id, profile.WipeTowerPosY, profile.WipeTowerPosYOver);
    }

    public virtual async Task UpdateWipeTowerWidthAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // Width and length have separate overrides, each stored only when it differs from its own
        // base by at least 0.0001.
        profile.WipeTowerWidthOver =
            value.HasValue && !(Math.Abs(value.Value - profile.WipeTowerWidth) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileWipeTowerWidthAsync(id, profile.WipeTowerWidth, profile.WipeTowerWidthOver);
    }

    public virtual async Task UpdateWipeTowerLengthAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        profile.WipeTowerLengthOver =
            value.HasValue && !(Math.Abs(value.Value - profile.WipeTowerLength) < 0.0001) ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileWipeTowerLengthAsync(id, profile.WipeTowerLength, profile.WipeTowerLengthOver);
    }

    public virtual async Task UpdateWipeTowerLoopsCountAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The loops count compares exactly as an int?. Equal or null values clear the override,
        // and any other integer is stored unchecked.
        profile.WipeTowerLoopsCountOver = value != profile.WipeTowerLoopsCount ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileWipeTowerLoopsCountAsync(id, profile.WipeTowerLoopsCount, profile.WipeTowerLoopsCountOver);
    }

    public virtual async Task UpdateWipeTowerBrimLoopsCountAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't read profile");
        // The brim loops count uses the same exact int? rule. Its override stays independent of
        // the tower's own loops count.
        profile.WipeTowerBrimLoopsCountOver = value != profile.WipeTowerBrimLoopsCount ? value : default;
        await _profileRepository.UpdateAsync(profile);
        _hubService.OnUpdateProfileWipeTowerBrimLoopsCountAsync(id, profile.WipeTowerBrimLoopsCount, profile.WipeTowerBrimLoopsCountOver);
    }
}
