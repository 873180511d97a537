/*
 * Manages per-setting overrides on a stored profile, where each setting has a base value and a
 * nullable companion whose name ends in Over. The Update methods load the profile by ScopedId and
 * store the requested value as the override only when it differs from the base; otherwise they
 * clear the override. They then save the profile and send both values to the hub service. The
 * Commit methods load the profile and, if an override is present, copy it into the base, clear it,
 * save and report. When there is no override, a Commit method changes nothing and sends nothing.
 * Every method throws when the repository returns no profile, and every method writes to the
 * repository before it notifies the hub.
 */
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura2.Aura.Models.Enums;
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Services.SettingServices;

public partial class ProfileService {

    /// <summary>
    /// Sets or clears the override for InsetXFCalcOrder. For example, with a base of 2, a value of
    /// 4 stores 4 as the override. A value of 2 clears the override, and a null value also leaves
    /// it null. Passing the base value is therefore how a caller drops an earlier override.
    /// </summary>
    public virtual async Task UpdateInsetXFCalcOrderAsync(ScopedId id, int? value) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        // A missing profile stops the call before anything is written or sent to the hub. Callers
        // get a plain Exception, so they cannot tell this case apart from other failures by its
        // type.
        if(profile == null)
            throw new Exception("Can't read profile");

        // The new value is compared with the base, not with the old override. As a result, after
        // this line the override is either null or a value that differs from the base as it stands
        // during this call.
        profile.InsetXFCalcOrderOver = value != profile.InsetXFCalcOrder ? value : null;

        // The profile is saved before the hub is told, so listeners only hear about values that
        // are already stored. If UpdateAsync throws, no notification goes out.
        await _profileRepository.UpdateAsync(profile);

        // Both the base and the override are sent, so a listener receives the full pair and can
        // tell whether an override is active without reloading the profile.
        _hubService.OnUpdateProfileInsetXFCalcOrderAsync(id, profile.InsetXFCalcOrder, profile.InsetXFCalcOrderOver);
    }

    /// <summary>
    /// Applies the same compare-and-store rule to a flag. With MustGenerateFiberPerimeters true,
    /// passing false stores false as the override, while passing true or null leaves the override
    /// null.
    /// </summary>
    public virtual async Task UpdateMustGenerateFiberPerimetersAsync(ScopedId id, bool? value) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if(profile == null)
            throw new Exception("Can't read profile");

        // The override is a nullable flag, so a stored false is a real override and is distinct
        // from null, which means no override.
        profile.MustGenerateFiberPerimetersOver = value != profile.MustGenerateFiberPerimeters ? value : null;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileMustGenerateFiberPerimetersAsync(id, profile.MustGenerateFiberPerimeters, profile.MustGenerateFiberPerimetersOver);
    }

    /// <summary>
    /// Handles EnableArcFitting the same way. With a base of false, passing true records an
    /// override of true, and passing false afterwards clears it again.
    /// </summary>
    public virtual async Task UpdateEnableArcFittingAsync(ScopedId id, bool? value) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if(profile == null)
            throw new Exception("Can't read profile");

        profile.EnableArcFittingOver = value != profile.EnableArcFitting ? value : null;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileEnableArcFittingAsync(id, profile.EnableArcFitting, profile.EnableArcFittingOver);
    }

    /// <summary>
    /// Handles IsSpiralVase the same way. Repeating a call with the same non-base value rewrites
    /// the same override and sends the same notification again.
    /// </summary>
    public virtual async Task UpdateIsSpiralVaseAsync(ScopedId id, bool? value) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if(profile == null)
            throw new Exception("Can't read profile");

        profile.IsSpiralVaseOver = value != profile.IsSpiralVase ? value : null;

        await _profileRepository.UpdateAsync(profile);

        _hubService.OnUpdateProfileIsSpiralVaseAsync(id, profile.IsSpiralVase, profile.IsSpiralVaseOver);
    }

    /// <summary>
    /// Promotes a pending GenerateBrim override into the base value. With a base of false and an
    /// override of true, after the call the base is true, the override is null and the hub receives
    /// true and null. With no override, the call only reads the profile.
    /// </summary>
    public virtual async Task CommitGenerateBrimAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        // HasValue is the only sign of a pending override. An override equal to its type's
        // default, such as false or zero, therefore still counts as set and is committed.
        if (profile.GenerateBrimOver.HasValue) {
            // The override must be copied before it is cleared on the next line. In the reverse
            // order the pending value would be lost, and .Value would throw on the now-null field.
            profile.GenerateBrim = profile.GenerateBrimOver.Value;
            profile.GenerateBrimOver = null;

            // The save and the notification both sit inside the branch. Committing a profile that
            // has no override therefore causes no repository write and no hub traffic.
            await _profileRepository.UpdateAsync(profile);

            // GenerateBrimOver is always null at this point, so listeners see the override cleared
            // together with the new base.
            _hubService.OnUpdateProfileGenerateBrimAsync(id, profile.GenerateBrim, profile.GenerateBrimOver);
        }
    }
    /// <summary>
    /// Commits the GenerateBrimInHoles override in the same steps as CommitGenerateBrimAsync. The
    /// two flags are committed separately, so committing one leaves any pending override on the
    /// other untouched.
    /// </summary>
    public virtual async Task CommitGenerateBrimInHolesAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.GenerateBrimInHolesOver.HasValue) {
            profile.GenerateBrimInHoles = profile.GenerateBrimInHolesOver.Value;
            profile.GenerateBrimInHolesOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileGenerateBrimInHolesAsync(id, profile.GenerateBrimInHoles, profile.GenerateBrimInHolesOver);
        }
    }
    /// <summary>
    /// Commits a pending BrimEWCoeff override. The override value replaces the base as it is, with
    /// no range check or rounding done here.
    /// </summary>
    public virtual async Task CommitBrimEWCoeffAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.BrimEWCoeffOver.HasValue) {
            profile.BrimEWCoeff = profile.BrimEWCoeffOver.Value;
            profile.BrimEWCoeffOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileBrimEWCoeffAsync(id, profile.BrimEWCoeff, profile.BrimEWCoeffOver);
        }
    }
    /// <summary>
    /// No validation happens on commit: whatever value the BrimExtrusionMultP override holds, zero
    /// included, becomes the base value.
    /// </summary>
    public virtual async Task CommitBrimExtrusionMultPAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.BrimExtrusionMultPOver.HasValue) {
            profile.BrimExtrusionMultP = profile.BrimExtrusionMultPOver.Value;
            profile.BrimExtrusionMultPOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileBrimExtrusionMultPAsync(id, profile.BrimExtrusionMultP, profile.BrimExtrusionMultPOver);
        }
    }
    /// <summary>
    /// Commits BrimLoops. An override of 0 is a set value, not an absent one, so it replaces the
    /// base; for example, a base of 3 and an override of 0 end as a base of 0 with no override.
    /// </summary>
    public virtual async Task CommitBrimLoopsAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.BrimLoopsOver.HasValue) {
            profile.BrimLoops = profile.BrimLoopsOver.Value;
            profile.BrimLoopsOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileBrimLoopsAsync(id, profile.BrimLoops, profile.BrimLoopsOver);
        }
    }
    /// <summary>
    /// Commits BrimDistanceToPart in the same sequence: read, check, copy, clear, save, notify. A
    /// second call straight after a successful one finds no override and does nothing.
    /// </summary>
    public virtual async Task CommitBrimDistanceToPartAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.BrimDistanceToPartOver.HasValue) {
            profile.BrimDistanceToPart = profile.BrimDistanceToPartOver.Value;
            profile.BrimDistanceToPartOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileBrimDistanceToPartAsync(id, profile.BrimDistanceToPart, profile.BrimDistanceToPartOver);
        }
    }
    /// <summary>
    /// Starts the InfillFCellular commits. Each one handles a single setting, so making all of them
    /// permanent takes one call per setting, and each call does its own read and save.
    /// </summary>
    public virtual async Task CommitInfillFCellularEWAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFCellularEWOver.HasValue) {
            profile.InfillFCellularEW = profile.InfillFCellularEWOver.Value;
            profile.InfillFCellularEWOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillFCellularEWAsync(id, profile.InfillFCellularEW, profile.InfillFCellularEWOver);
        }
    }
    /// <summary>
    /// Commits InfillFCellularExtrusionFPercent. The value moves across unchanged, so this method
    /// does no scaling or percent conversion.
    /// </summary>
    public virtual async Task CommitInfillFCellularExtrusionFPercentAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFCellularExtrusionFPercentOver.HasValue) {
            profile.InfillFCellularExtrusionFPercent = profile.InfillFCellularExtrusionFPercentOver.Value;
            profile.InfillFCellularExtrusionFPercentOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillFCellularExtrusionFPercentAsync(id, profile.InfillFCellularExtrusionFPercent, profile.InfillFCellularExtrusionFPercentOver);
        }
    }
    /// <summary>
    /// Commits InfillFCellularSpeedCoeff. If the profile has no pending override, the stored
    /// coefficient and its listeners are left exactly as they were.
    /// </summary>
    public virtual async Task CommitInfillFCellularSpeedCoeffAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFCellularSpeedCoeffOver.HasValue) {
            profile.InfillFCellularSpeedCoeff = profile.InfillFCellularSpeedCoeffOver.Value;
            profile.InfillFCellularSpeedCoeffOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillFCellularSpeedCoeffAsync(id, profile.InfillFCellularSpeedCoeff, profile.InfillFCellularSpeedCoeffOver);
        }
    }
    /// <summary>
    /// Commits InfillFCellularMinSegmentLength. After a successful call the hub receives the new
    /// length and a null override in the same notification.
    /// </summary>
    public virtual async Task CommitInfillFCellularMinSegmentLengthAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFCellularMinSegmentLengthOver.HasValue) {
            profile.InfillFCellularMinSegmentLength = profile.InfillFCellularMinSegmentLengthOver.Value;
            profile.InfillFCellularMinSegmentLengthOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillFCellularMinSegmentLengthAsync(id, profile.InfillFCellularMinSegmentLength, profile.InfillFCellularMinSegmentLengthOver);
        }
    }
    /// <summary>
    /// Commits the InfillFCellularExtendIntoPerimeters override. As with the other flags, a pending
    /// false is committed just like a pending true.
    /// </summary>
    public virtual async Task CommitInfillFCellularExtendIntoPerimetersAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFCellularExtendIntoPerimetersOver.HasValue) {
            profile.InfillFCellularExtendIntoPerimeters = profile.InfillFCellularExtendIntoPerimetersOver.Value;
            profile.InfillFCellularExtendIntoPerimetersOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillFCellularExtendIntoPerimetersAsync(id, profile.InfillFCellularExtendIntoPerimeters, profile.InfillFCellularExtendIntoPerimetersOver);
        }
    }
    /// <summary>
    /// Starts the InfillPCellular commits. These follow the same pattern, but their fields are
    /// separate from the InfillFCellular ones, so committing here never touches those.
    /// </summary>
    public virtual async Task CommitInfillPCellularExtrusionMultPAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillPCellularExtrusionMultPOver.HasValue) {
            profile.InfillPCellularExtrusionMultP = profile.InfillPCellularExtrusionMultPOver.Value;
            profile.InfillPCellularExtrusionMultPOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillPCellularExtrusionMultPAsync(id, profile.InfillPCellularExtrusionMultP, profile.InfillPCellularExtrusionMultPOver);
        }
    }
    /// <summary>
    /// Commits InfillPCellularEWCoeff. The base is overwritten only when an override exists, so a
    /// missing override never resets the base to a default.
    /// </summary>
    public virtual async Task CommitInfillPCellularEWCoeffAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillPCellularEWCoeffOver.HasValue) {
            profile.InfillPCellularEWCoeff = profile.InfillPCellularEWCoeffOver.Value;
            profile.InfillPCellularEWCoeffOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillPCellularEWCoeffAsync(id, profile.InfillPCellularEWCoeff, profile.InfillPCellularEWCoeffOver);
        }
    }
    /// <summary>
    /// Commits InfillPCellularFillType. The override is copied as it stands, so whatever value it
    /// holds becomes the base without being checked against any allowed set.
    /// </summary>
    public virtual async Task CommitInfillPCellularFillTypeAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillPCellularFillTypeOver.HasValue) {
            profile.InfillPCellularFillType = profile.InfillPCellularFillTypeOver.Value;
            profile.InfillPCellularFillTypeOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillPCellularFillTypeAsync(id, profile.InfillPCellularFillType, profile.InfillPCellularFillTypeOver);
        }
    }
    /// <summary>
    /// Commits InfillPCellularFillDensity. For example, a base of 20 and an override of 35 end as a
    /// base of 35 and a null override, which is also what the hub is sent.
    /// </summary>
    public virtual async Task CommitInfillPCellularFillDensityAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillPCellularFillDensityOver.HasValue) {
            profile.InfillPCellularFillDensity = profile.InfillPCellularFillDensityOver.Value;
            profile.InfillPCellularFillDensityOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillPCellularFillDensityAsync(id, profile.InfillPCellularFillDensity, profile.InfillPCellularFillDensityOver);
        }
    }
    /// <summary>
    /// Commits InfillPCellularFillAngle. It is separate from the step setting below, so committing
    /// the angle leaves any pending InfillPCellularFillAngleStep override in place.
    /// </summary>
    public virtual async Task CommitInfillPCellularFillAngleAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillPCellularFillAngleOver.HasValue) {
            profile.InfillPCellularFillAngle = profile.InfillPCellularFillAngleOver.Value;
            profile.InfillPCellularFillAngleOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillPCellularFillAngleAsync(id, profile.InfillPCellularFillAngle, profile.InfillPCellularFillAngleOver);
        }
    }
    /// <summary>
    /// Commits InfillPCellularFillAngleStep. The value is stored as given, and nothing here relates
    /// it to InfillPCellularFillAngle.
    /// </summary>
    public virtual async Task CommitInfillPCellularFillAngleStepAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillPCellularFillAngleStepOver.HasValue) {
            profile.InfillPCellularFillAngleStep = profile.InfillPCellularFillAngleStepOver.Value;
            profile.InfillPCellularFillAngleStepOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillPCellularFillAngleStepAsync(id, profile.InfillPCellularFillAngleStep, profile.InfillPCellularFillAngleStepOver);
        }
    }
    /// <summary>
    /// Commits InfillPCellularSpeed. If the save throws, the in-memory profile already holds the
    /// changed values, but no notification is sent.
    /// </summary>
    public virtual async Task CommitInfillPCellularSpeedAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillPCellularSpeedOver.HasValue) {
            profile.InfillPCellularSpeed = profile.InfillPCellularSpeedOver.Value;
            profile.InfillPCellularSpeedOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInfillPCellularSpeedAsync(id, profile.InfillPCellularSpeed, profile.InfillPCellularSpeedOver);
        }
    }
    /// <summary>
    /// Starts the Inset0 commits, which follow the same read, check, copy, clear, save and notify
    /// sequence as the commits above.
    /// </summary>
    public virtual async Task CommitInset0ExtrusionMultPAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.Inset0ExtrusionMultPOver.HasValue) {
            profile.Inset0ExtrusionMultP = profile.Inset0ExtrusionMultPOver.Value;
            profile.Inset0ExtrusionMultPOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInset0ExtrusionMultPAsync(id, profile.Inset0ExtrusionMultP, profile.Inset0ExtrusionMultPOver);
        }
    }
    /// <summary>
    /// Commits Inset0EWCoeff. When an override is present, the entity is saved with the base
    /// replaced and the override cleared, and listeners then receive that same pair.
    /// </summary>
    public virtual async Task CommitInset0EWCoeffAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.Inset0EWCoeffOver.HasValue) {
            profile.Inset0EWCoeff = profile.Inset0EWCoeffOver.Value;
            profile.Inset0EWCoeffOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInset0EWCoeffAsync(id, profile.Inset0EWCoeff, profile.Inset0EWCoeffOver);
        }
    }
    /// <summary>
    /// Commits Inset0Count. For example, a base of 2 with an override of 4 becomes 4 with no
    /// override, while an override of 0 would set the base to 0.
    /// </summary>
    public virtual async Task CommitInset0CountAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.Inset0CountOver.HasValue) {
            profile.Inset0Count = profile.Inset0CountOver.Value;
            profile.Inset0CountOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInset0CountAsync(id, profile.Inset0Count, profile.Inset0CountOver);
        }
    }
    /// <summary>
    /// Commits Inset0Speed. Calling it on a profile with no pending override is harmless: the
    /// profile is read and nothing else happens.
    /// </summary>
    public virtual async Task CommitInset0SpeedAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.Inset0SpeedOver.HasValue) {
            profile.Inset0Speed = profile.Inset0SpeedOver.Value;
            profile.Inset0SpeedOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileInset0SpeedAsync(id, profile.Inset0Speed, profile.Inset0SpeedOver);
        }
    }
    /// <summary>
    /// Commits OuterContourExpansion. It works on its own pair of fields, so it does not affect
    /// HolesExpansion or its override.
    /// </summary>
    public virtual async Task CommitOuterContourExpansionAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.OuterContourExpansionOver.HasValue) {
            profile.OuterContourExpansion = profile.OuterContourExpansionOver.Value;
            profile.OuterContourExpansionOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileOuterContourExpansionAsync(id, profile.OuterContourExpansion, profile.OuterContourExpansionOver);
        }
    }
    /// <summary>
    /// Commits HolesExpansion separately from OuterContourExpansion. Each of the two needs its own
    /// call to become permanent.
    /// </summary>
    public virtual async Task CommitHolesExpansionAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.HolesExpansionOver.HasValue) {
            profile.HolesExpansion = profile.HolesExpansionOver.Value;
            profile.HolesExpansionOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileHolesExpansionAsync(id, profile.HolesExpansion, profile.HolesExpansionOver);
        }
    }
    /// <summary>
    /// Starts the FL commits. Like every other commit here, each reads the profile by the given
    /// ScopedId and throws if the repository returns null.
    /// </summary>
    public virtual async Task CommitFLExtrusionMultPAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.FLExtrusionMultPOver.HasValue) {
            profile.FLExtrusionMultP = profile.FLExtrusionMultPOver.Value;
            profile.FLExtrusionMultPOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileFLExtrusionMultPAsync(id, profile.FLExtrusionMultP, profile.FLExtrusionMultPOver);
        }
    }
    /// <summary>
    /// Commits FLEWCoeff. The notification carries the committed base and the now-null override,
    /// never the value that was there before.
    /// </summary>
    public virtual async Task CommitFLEWCoeffAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.FLEWCoeffOver.HasValue) {
            profile.FLEWCoeff = profile.FLEWCoeffOver.Value;
            profile.FLEWCoeffOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileFLEWCoeffAsync(id, profile.FLEWCoeff, profile.FLEWCoeffOver);
        }
    }
    /// <summary>
    /// Commits FLThickness. The override's value is copied exactly as stored, so no conversion or
    /// clamping is applied on the way into the base.
    /// </summary>
    public virtual async Task CommitFLThicknessAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.FLThicknessOver.HasValue) {
            profile.FLThickness = profile.FLThicknessOver.Value;
            profile.FLThicknessOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileFLThicknessAsync(id, profile.FLThickness, profile.FLThicknessOver);
        }
    }
    /// <summary>
    /// Commits FLSpeed, the last setting in this group. As everywhere above, the hub call happens
    /// only after UpdateAsync has completed.
    /// </summary>
    public virtual async Task CommitFLSpeedAsync(ScopedId id) {

        var profile = await _profileRepository
            .ReadByIdAsync(id, false);

        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.FLSpeedOver.HasValue) {
            profile.FLSpeed = profile.FLSpeedOver.Value;
            profile.FLSpeedOver = null;

            await _profileRepository.UpdateAsync(profile);

            _hubService.OnUpdateProfileFLSpeedAsync(id, profile.FLSpeed, profile.FLSpeedOver);
        }
    }

}
