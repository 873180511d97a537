using Aura.API.Contract;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura2.Aura.Models.Enums;
using MediatR;

namespace Aura.Monolith.Domain.Services.SettingServices;

/// <summary>
/// Handles edits for the profile settings group.
/// </summary>
public partial class ProfileService
{
    /// <summary>
    /// PATCH TrimGapRatio.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New TrimGapRatio override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateTrimGapRatioAsync(ScopedId id, double? value)
    {
        // The profile is read with tracking on so the override assigned below is made on an entity
        // the context tracks, which is what the save step then persists. If no profile matches the
        // id, a plain Exception is thrown before anything is changed, saved or sent to clients.
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // A double override is cleared when it lies within 0.0001 of the base value, so tiny
        // differences from rounding or text conversion are not stored as overrides. For example,
        // with a base of 0.45, a value of 0.45004 differs by 0.00004 and clears the override,
        // while 0.4502 differs by 0.0002 and is stored. A null value skips the comparison and is
        // stored as is, so null always clears the override. The cast to double is reached only
        // after the null check.
        profile.TrimGapRatioOver = (value != null) && (Math.Abs((double)value - profile.TrimGapRatio) < 0.0001)
            ? null
            : value;

        // The profile is saved before clients are notified. If saving throws, no notification is
        // sent, and clients keep showing the last saved state.
        await _profileRepository.UpdateAsync(profile);

        // Clients receive both the base value and the resulting override, not the raw input. When
        // the input matched the base, they receive null and fall back to showing the base value.
        _hubService.OnUpdateProfileTrimGapRatioAsync(id, profile.TrimGapRatio, profile.TrimGapRatioOver);
    }

    /// <summary>
    /// PATCH StartGCode.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New StartGCode override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateStartGCodeAsync(ScopedId id, string? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // Strings are compared exactly, with case and whitespace counted. A start G-code that
        // differs from the base only by a trailing newline or letter case is stored as an
        // override. Null input clears the override. A null base compared with null input is also
        // equal, which gives null as well.
        profile.StartGCodeOver = value == profile.StartGCode
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        // The notification carries the stored override, so an input equal to the base arrives as
        // null.
        _hubService.OnUpdateProfileStartGCodeAsync(id, profile.StartGCode, profile.StartGCodeOver);
    }

    /// <summary>
    /// PATCH EndGCode.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New EndGCode override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateEndGCodeAsync(ScopedId id, string? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The comparison is exact and ordinal, like the start G-code one. Any difference in
        // characters, including line endings, keeps the value as an override. Null input clears
        // it.
        profile.EndGCodeOver = value == profile.EndGCode
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileEndGCodeAsync(id, profile.EndGCode, profile.EndGCodeOver);
    }

    /// <summary>
    /// PATCH Description.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New Description override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateDescriptionAsync(ScopedId id, string? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The description override is cleared only on an exact match with the base description.
        // Null input also clears it.
        profile.DescriptionOver = value == profile.Description
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileDescriptionAsync(id, profile.Description, profile.DescriptionOver);
    }

    /// <summary>
    /// PATCH GenerateOverhangInsets.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New GenerateOverhangInsets override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateGenerateOverhangInsetsAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The lifted nullable comparison treats null input as unequal to a non-null base, but the
        // stored result is still null because null is what gets assigned. So sending null and
        // sending the base value both clear the override.
        profile.GenerateOverhangInsetsOver = value == profile.GenerateOverhangInsets
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileGenerateOverhangInsetsAsync(id, profile.GenerateOverhangInsets, profile.GenerateOverhangInsetsOver);
    }

    /// <summary>
    /// PATCH OverhangInsetPFlowMultiplier.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New OverhangInsetPFlowMultiplier override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateOverhangInsetPFlowMultiplierAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The same 0.0001 tolerance applies here. A base multiplier of 1.0 with input 1.00005
        // clears the override, and input 1.001 is stored.
        profile.OverhangInsetPFlowMultiplierOver = (value != null) && (Math.Abs((double)value - profile.OverhangInsetPFlowMultiplier) < 0.0001)
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileOverhangInsetPFlowMultiplierAsync(id, profile.OverhangInsetPFlowMultiplier, profile.OverhangInsetPFlowMultiplierOver);
    }

    /// <summary>
    /// PATCH OverhangInsetPSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New OverhangInsetPSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateOverhangInsetPSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // Integer settings are compared exactly, with no tolerance. A base of 40 with input 41
        // stores 41, and input 40 clears the override.
        profile.OverhangInsetPSpeedOver = value == profile.OverhangInsetPSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileOverhangInsetPSpeedAsync(id, profile.OverhangInsetPSpeed, profile.OverhangInsetPSpeedOver);
    }

    /// <summary>
    /// PATCH GenerateOverhangInfill.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New GenerateOverhangInfill override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateGenerateOverhangInfillAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        profile.GenerateOverhangInfillOver = value == profile.GenerateOverhangInfill
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileGenerateOverhangInfillAsync(id, profile.GenerateOverhangInfill, profile.GenerateOverhangInfillOver);
    }

    /// <summary>
    /// PATCH OverhangInfillTemperatureShift.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New OverhangInfillTemperatureShift override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateOverhangInfillTemperatureShiftAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The exact comparison also covers negative shifts. A base of -5 with input -5 clears the
        // override, while 0 is stored as an override because it differs from the base.
        profile.OverhangInfillTemperatureShiftOver = value == profile.OverhangInfillTemperatureShift
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileOverhangInfillTemperatureShiftAsync(id, profile.OverhangInfillTemperatureShift, profile.OverhangInfillTemperatureShiftOver);
    }

    /// <summary>
    /// PATCH OverhangInfillPExtrusionMult.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New OverhangInfillPExtrusionMult override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateOverhangInfillPExtrusionMultAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The tolerance is absolute, not relative, so it clears the same small differences on
        // large and small multipliers alike.
        profile.OverhangInfillPExtrusionMultOver = (value != null) && (Math.Abs((double)value - profile.OverhangInfillPExtrusionMult) < 0.0001)
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileOverhangInfillPExtrusionMultAsync(id, profile.OverhangInfillPExtrusionMult, profile.OverhangInfillPExtrusionMultOver);
    }

    /// <summary>
    /// PATCH OverhangInfillPSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New OverhangInfillPSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateOverhangInfillPSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        profile.OverhangInfillPSpeedOver = value == profile.OverhangInfillPSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileOverhangInfillPSpeedAsync(id, profile.OverhangInfillPSpeed, profile.OverhangInfillPSpeedOver);
    }

    /// <summary>
    /// PATCH OverhangInfillPFanSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New OverhangInfillPFanSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateOverhangInfillPFanSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The fan speed override is kept only when it differs from the base. No range check is
        // made here, so any int is stored as given.
        profile.OverhangInfillPFanSpeedOver = value == profile.OverhangInfillPFanSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileOverhangInfillPFanSpeedAsync(id, profile.OverhangInfillPFanSpeed, profile.OverhangInfillPFanSpeedOver);
    }

    /// <summary>
    /// PATCH OverhangInfillPOverrideFanSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New OverhangInfillPOverrideFanSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateOverhangInfillPOverrideFanSpeedAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // As with the other flags, either null or the base flag value leaves no override stored.
        profile.OverhangInfillPOverrideFanSpeedOver = value == profile.OverhangInfillPOverrideFanSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileOverhangInfillPOverrideFanSpeedAsync(id, profile.OverhangInfillPOverrideFanSpeed, profile.OverhangInfillPOverrideFanSpeedOver);
    }

    /// <summary>
    /// PATCH InsetXPExtrusionMultP.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New InsetXPExtrusionMultP override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateInsetXPExtrusionMultPAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // This is the same absolute 0.0001 tolerance test used for every double setting in this
        // class.
        profile.InsetXPExtrusionMultPOver = (value != null) && (Math.Abs((double)value - profile.InsetXPExtrusionMultP) < 0.0001)
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileInsetXPExtrusionMultPAsync(id, profile.InsetXPExtrusionMultP, profile.InsetXPExtrusionMultPOver);
    }

    /// <summary>
    /// PATCH InsetXPEWCoeff.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New InsetXPEWCoeff override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateInsetXPEWCoeffAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // A coefficient within 0.0001 of its base is treated as unchanged. For example, a base of
        // 0.2 with input 0.20009 clears the override.
        profile.InsetXPEWCoeffOver = (value != null) && (Math.Abs((double)value - profile.InsetXPEWCoeff) < 0.0001)
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileInsetXPEWCoeffAsync(id, profile.InsetXPEWCoeff, profile.InsetXPEWCoeffOver);
    }

    /// <summary>
    /// PATCH InsetXPCount.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New InsetXPCount override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateInsetXPCountAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The count is compared exactly, and a count of 0 is stored as an override when the base
        // is nonzero. No lower or upper bound is enforced here.
        profile.InsetXPCountOver = value == profile.InsetXPCount
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileInsetXPCountAsync(id, profile.InsetXPCount, profile.InsetXPCountOver);
    }

    /// <summary>
    /// PATCH InsetXPSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New InsetXPSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateInsetXPSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        profile.InsetXPSpeedOver = value == profile.InsetXPSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileInsetXPSpeedAsync(id, profile.InsetXPSpeed, profile.InsetXPSpeedOver);
    }

    /// <summary>
    /// PATCH FiberDoZHopAfterCut.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberDoZHopAfterCut override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberDoZHopAfterCutAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        profile.FiberDoZHopAfterCutOver = value == profile.FiberDoZHopAfterCut
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberDoZHopAfterCutAsync(id, profile.FiberDoZHopAfterCut, profile.FiberDoZHopAfterCutOver);
    }

    /// <summary>
    /// PATCH FiberPrintOrder.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberPrintOrder override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberPrintOrderAsync(ScopedId id, FiberPrintOrder? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The enum value is compared by its underlying value through lifted nullable equality. A
        // member equal to the base clears the override, and null also clears it.
        profile.FiberPrintOrderOver = value == profile.FiberPrintOrder
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberPrintOrderAsync(id, profile.FiberPrintOrder, profile.FiberPrintOrderOver);
    }

    /// <summary>
    /// PATCH FiberStartMaxSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberStartMaxSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberStartMaxSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // Each speed in the fiber start, normal and finish groups is updated on its own. No check
        // ties a max speed to its matching min or min-limit speed, so an override may leave min
        // above max.
        profile.FiberStartMaxSpeedOver = value == profile.FiberStartMaxSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberStartMaxSpeedAsync(id, profile.FiberStartMaxSpeed, profile.FiberStartMaxSpeedOver);
    }

    /// <summary>
    /// PATCH FiberStartMinSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberStartMinSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberStartMinSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The min speed is compared only with its own base, not with the max or the min-limit
        // speed.
        profile.FiberStartMinSpeedOver = value == profile.FiberStartMinSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberStartMinSpeedAsync(id, profile.FiberStartMinSpeed, profile.FiberStartMinSpeedOver);
    }

    /// <summary>
    /// PATCH FiberStartMinLimitSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberStartMinLimitSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberStartMinLimitSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The min-limit speed follows the same exact integer rule as the other speeds.
        profile.FiberStartMinLimitSpeedOver = value == profile.FiberStartMinLimitSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberStartMinLimitSpeedAsync(id, profile.FiberStartMinLimitSpeed, profile.FiberStartMinLimitSpeedOver);
    }

    /// <summary>
    /// PATCH FiberNormalMaxSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberNormalMaxSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberNormalMaxSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The normal-phase max speed follows the same exact integer rule as the start phase.
        profile.FiberNormalMaxSpeedOver = value == profile.FiberNormalMaxSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberNormalMaxSpeedAsync(id, profile.FiberNormalMaxSpeed, profile.FiberNormalMaxSpeedOver);
    }

    /// <summary>
    /// PATCH FiberNormalMinSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberNormalMinSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberNormalMinSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        profile.FiberNormalMinSpeedOver = value == profile.FiberNormalMinSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberNormalMinSpeedAsync(id, profile.FiberNormalMinSpeed, profile.FiberNormalMinSpeedOver);
    }

    /// <summary>
    /// PATCH FiberNormalMinLimitSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberNormalMinLimitSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberNormalMinLimitSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        profile.FiberNormalMinLimitSpeedOver = value == profile.FiberNormalMinLimitSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberNormalMinLimitSpeedAsync(id, profile.FiberNormalMinLimitSpeed, profile.FiberNormalMinLimitSpeedOver);
    }

    /// <summary>
    /// PATCH FiberFinishMaxSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberFinishMaxSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberFinishMaxSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The finish-phase speeds are stored independently of the start and normal phases.
        profile.FiberFinishMaxSpeedOver = value == profile.FiberFinishMaxSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberFinishMaxSpeedAsync(id, profile.FiberFinishMaxSpeed, profile.FiberFinishMaxSpeedOver);
    }

    /// <summary>
    /// PATCH FiberFinishMinSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberFinishMinSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberFinishMinSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        profile.FiberFinishMinSpeedOver = value == profile.FiberFinishMinSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberFinishMinSpeedAsync(id, profile.FiberFinishMinSpeed, profile.FiberFinishMinSpeedOver);
    }

    /// <summary>
    /// PATCH FiberFinishMinLimitSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberFinishMinLimitSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberFinishMinLimitSpeedAsync(ScopedId id, int? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        profile.FiberFinishMinLimitSpeedOver = value == profile.FiberFinishMinLimitSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberFinishMinLimitSpeedAsync(id, profile.FiberFinishMinLimitSpeed, profile.FiberFinishMinLimitSpeedOver);
    }

    /// <summary>
    /// PATCH OverrideCorrectionSegmentSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New OverrideCorrectionSegmentSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateOverrideCorrectionSegmentSpeedAsync(ScopedId id, bool? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // This flag is stored separately from the correction move speed. Clearing the flag does
        // not clear that speed's override.
        profile.OverrideCorrectionSegmentSpeedOver = value == profile.OverrideCorrectionSegmentSpeed
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileOverrideCorrectionSegmentSpeedAsync(id, profile.OverrideCorrectionSegmentSpeed, profile.OverrideCorrectionSegmentSpeedOver);
    }

    /// <summary>
    /// PATCH CorrectionMoveSpeed.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New CorrectionMoveSpeed override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateCorrectionMoveSpeedAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // Although this is a speed, it is a double and uses the 0.0001 tolerance, unlike the
        // integer speeds above, which compare exactly.
        profile.CorrectionMoveSpeedOver = (value != null) && (Math.Abs((double)value - profile.CorrectionMoveSpeed) < 0.0001)
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileCorrectionMoveSpeedAsync(id, profile.CorrectionMoveSpeed, profile.CorrectionMoveSpeedOver);
    }

    /// <summary>
    /// PATCH CorrectionMoveFiberFeedrate.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New CorrectionMoveFiberFeedrate override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateCorrectionMoveFiberFeedrateAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The feedrate uses the same tolerance. For example, a base of 12.5 with input 12.50001
        // clears the override.
        profile.CorrectionMoveFiberFeedrateOver = (value != null) && (Math.Abs((double)value - profile.CorrectionMoveFiberFeedrate) < 0.0001)
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileCorrectionMoveFiberFeedrateAsync(id, profile.CorrectionMoveFiberFeedrate, profile.CorrectionMoveFiberFeedrateOver);
    }

    /// <summary>
    /// PATCH FiberMinRadius.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberMinRadius override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberMinRadiusAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The radius is compared with an absolute tolerance of 0.0001 in whatever unit the base is
        // stored in.
        profile.FiberMinRadiusOver = (value != null) && (Math.Abs((double)value - profile.FiberMinRadius) < 0.0001)
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberMinRadiusAsync(id, profile.FiberMinRadius, profile.FiberMinRadiusOver);
    }

    /// <summary>
    /// PATCH FiberMaxArcSegmentLength.
    /// </summary>
    /// <param name="id">Target scoped profile id</param>
    /// <param name="value">New FiberMaxArcSegmentLength override</param>
    /// <exception cref="Exception">Profile read failure</exception>
    public virtual async Task UpdateFiberMaxArcSegmentLengthAsync(ScopedId id, double? value)
    {
        var profile = await _profileRepository.ReadByIdAsync(id)
                   ?? throw new Exception("Can't read profile");

        // The segment length uses the same absolute tolerance. Inputs that differ from the base by
        // 0.0001 or more are stored.
        profile.FiberMaxArcSegmentLengthOver = (value != null) && (Math.Abs((double)value - profile.FiberMaxArcSegmentLength) < 0.0001)
            ? null
            : value;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileFiberMaxArcSegmentLengthAsync(id, profile.FiberMaxArcSegmentLength, profile.FiberMaxArcSegmentLengthOver);
    }
}
