/*
 * Promotes pending override values on a stored profile to its committed values, for a set of
 * infill, support and wipe-tower settings. Each Commit method follows the same path: it reads the
 * profile by id, throws if none is found, and if that setting's "Over" companion holds a value, it
 * copies it into the base field, clears the override, saves through _profileRepository, and
 * finally reports the new pair through _hubService. When the override is already null, nothing is
 * written and nothing is reported, so repeated calls after a successful commit do nothing. The
 * methods share only the two injected fields, and each call stands alone with no required order
 * between settings. A nested static class exposes the names of four private fields as strings.
 */
using System;
using System.Threading.Tasks;
using Aura2.Aura.Models.Enums;
using Aura.API.Contract;
using Aura.Models;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;

namespace Aura.Monolith.Domain.Services.SettingServices
{
    public partial class ProfileService
    {
        #region Public Methods

        /// <summary>
        /// Commits the pending extrusion-percent override. For example, with base 100 and override
        /// 95, the profile ends with base 95 and override null, is saved, and the hub receives (id,
        /// 95, null). With no override, the method returns without touching the repository again or
        /// the hub.
        /// </summary>
        public virtual async Task CommitInfillFSolidExtrusionFPercentAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            // A missing profile surfaces as a plain Exception with a fixed message, not a typed
            // error, so callers can only tell it apart by message; no save or notification happens
            // on this path.
            if (profile == null) throw new Exception("Can't find profile");

            // This guard is the only thing deciding whether anything changes; a null override
            // means there is nothing pending to commit.
            if (profile.InfillFSolidExtrusionFPercentOver != null)
            {
                // Value unwraps the nullable override; it cannot throw here because the guard
                // above has already checked it for null.
                profile.InfillFSolidExtrusionFPercent = profile.InfillFSolidExtrusionFPercentOver.Value;
                // Clearing the override after copying it is what makes the commit one-shot: a
                // second call sees null and skips the save and the notification.
                profile.InfillFSolidExtrusionFPercentOver = null;

                // The save comes before the hub call, so listeners are told only after the
                // repository accepted the change; if UpdateAsync throws, the notification is never
                // sent.
                await _profileRepository.UpdateAsync(profile);

                // The override argument passed here is always null, because it was cleared just
                // above. No await is applied to this call, so the method's task completes without
                // waiting on it.
                _hubService.OnUpdateProfileInfillFSolidExtrusionFPercentAsync(id, profile.InfillFSolidExtrusionFPercent, profile.InfillFSolidExtrusionFPercentOver);
            }
        }

        /// <summary>
        /// Same commit sequence for the speed coefficient: with base 1.0 and override 0.8, base
        /// becomes 0.8, override null, then save and notify with (id, 0.8, null).
        /// </summary>
        public virtual async Task CommitInfillFSolidSpeedCoeffAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            // Without a pending override, the stored profile stays untouched and no hub message is
            // produced for this setting.
            if (profile.InfillFSolidSpeedCoeffOver != null)
            {
                profile.InfillFSolidSpeedCoeff = profile.InfillFSolidSpeedCoeffOver.Value;
                profile.InfillFSolidSpeedCoeffOver = null;

                await _profileRepository.UpdateAsync(profile);

                // Sends the committed coefficient together with the cleared override so receivers
                // can show that no override remains.
                _hubService.OnUpdateProfileInfillFSolidSpeedCoeffAsync(id, profile.InfillFSolidSpeedCoeff, profile.InfillFSolidSpeedCoeffOver);
            }
        }

        /// <summary>
        /// Commits the minimum segment length override; the flow is read, check, copy, clear, save,
        /// notify, and stops early only on a missing profile or a null override.
        /// </summary>
        public virtual async Task CommitInfillFSolidMinSegmentLengthAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.InfillFSolidMinSegmentLengthOver != null)
            {
                // The override replaces the base outright; no limit check or clamping is applied
                // to the value at this point.
                profile.InfillFSolidMinSegmentLength = profile.InfillFSolidMinSegmentLengthOver.Value;
                profile.InfillFSolidMinSegmentLengthOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileInfillFSolidMinSegmentLengthAsync(id, profile.InfillFSolidMinSegmentLength, profile.InfillFSolidMinSegmentLengthOver);
            }
        }

        /// <summary>
        /// Commits the extend-into-perimeters override by the same promote-and-clear sequence,
        /// persisting before notifying.
        /// </summary>
        public virtual async Task CommitInfillFSolidExtendIntoPerimetersAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.InfillFSolidExtendIntoPerimetersOver != null)
            {
                // Whatever value the override holds becomes the committed value, even if it equals
                // the current base; the save and notification still happen in that case.
                profile.InfillFSolidExtendIntoPerimeters = profile.InfillFSolidExtendIntoPerimetersOver.Value;
                profile.InfillFSolidExtendIntoPerimetersOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileInfillFSolidExtendIntoPerimetersAsync(id, profile.InfillFSolidExtendIntoPerimeters, profile.InfillFSolidExtendIntoPerimetersOver);
            }
        }

        /// <summary>
        /// Commits the bottom/top layer count override. For example, base 3 with override 5 ends as
        /// base 5, override null, and the hub receives (id, 5, null).
        /// </summary>
        public virtual async Task CommitInfillSBottomTopLayerCountAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.InfillSBottomTopLayerCountOver != null)
            {
                profile.InfillSBottomTopLayerCount = profile.InfillSBottomTopLayerCountOver.Value;
                // Resetting the override to null means the committed count is the only value left
                // for this setting afterwards.
                profile.InfillSBottomTopLayerCountOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileInfillSBottomTopLayerCountAsync(id, profile.InfillSBottomTopLayerCount, profile.InfillSBottomTopLayerCountOver);
            }
        }

        /// <summary>
        /// Commits the thin-layers-on-top override using the same read, guard, copy, clear, save
        /// and notify steps.
        /// </summary>
        public virtual async Task CommitInfillPSolidDoThinLayersOnTopAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            // The check is against null only, so any non-null override value is committed,
            // whatever it is.
            if (profile.InfillPSolidDoThinLayersOnTopOver != null)
            {
                profile.InfillPSolidDoThinLayersOnTop = profile.InfillPSolidDoThinLayersOnTopOver.Value;
                profile.InfillPSolidDoThinLayersOnTopOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileInfillPSolidDoThinLayersOnTopAsync(id, profile.InfillPSolidDoThinLayersOnTop, profile.InfillPSolidDoThinLayersOnTopOver);
            }
        }

        /// <summary>
        /// Commits the generate-support override; as in every method here, a missing profile throws
        /// and a null override leaves the profile untouched.
        /// </summary>
        public virtual async Task CommitGenerateSupportAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.GenerateSupportOver != null)
            {
                profile.GenerateSupport = profile.GenerateSupportOver.Value;
                profile.GenerateSupportOver = null;

                // Persisting first keeps the stored profile and the broadcast in step: a failed
                // save leaves the hub unaware of the in-memory change.
                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileGenerateSupportAsync(id, profile.GenerateSupport, profile.GenerateSupportOver);
            }
        }

        /// <summary>
        /// Commits the support extrusion multiplier override by copying it into the base field and
        /// clearing it before saving.
        /// </summary>
        public virtual async Task CommitSupportExtrusionMultPAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportExtrusionMultPOver != null)
            {
                profile.SupportExtrusionMultP = profile.SupportExtrusionMultPOver.Value;
                profile.SupportExtrusionMultPOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSupportExtrusionMultPAsync(id, profile.SupportExtrusionMultP, profile.SupportExtrusionMultPOver);
            }
        }

        /// <summary>
        /// Commits the support coefficient override; the hub message carries the committed value
        /// and a null override.
        /// </summary>
        public virtual async Task CommitSupportEWCoeffAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportEWCoeffOver != null)
            {
                profile.SupportEWCoeff = profile.SupportEWCoeffOver.Value;
                profile.SupportEWCoeffOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSupportEWCoeffAsync(id, profile.SupportEWCoeff, profile.SupportEWCoeffOver);
            }
        }

        /// <summary>
        /// Commits the support fill type override by the same promote-and-clear sequence, with no
        /// validation of the value.
        /// </summary>
        public virtual async Task CommitSupportFillTypeAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportFillTypeOver != null)
            {
                // Value is read only after the null check, so this assignment never sees an empty
                // override.
                profile.SupportFillType = profile.SupportFillTypeOver.Value;
                profile.SupportFillTypeOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSupportFillTypeAsync(id, profile.SupportFillType, profile.SupportFillTypeOver);
            }
        }

        /// <summary>
        /// Commits the support fill density override. For example, base 20 with override 35 ends as
        /// base 35, override null, then save and notify.
        /// </summary>
        public virtual async Task CommitSupportFillDensityAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportFillDensityOver != null)
            {
                profile.SupportFillDensity = profile.SupportFillDensityOver.Value;
                profile.SupportFillDensityOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSupportFillDensityAsync(id, profile.SupportFillDensity, profile.SupportFillDensityOver);
            }
        }

        /// <summary>
        /// Commits the base fill angle override for classic support, following the same read,
        /// check, copy, clear, save and notify sequence.
        /// </summary>
        public virtual async Task CommitClassicSupportBaseFillAngleAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.ClassicSupportBaseFillAngleOver != null)
            {
                profile.ClassicSupportBaseFillAngle = profile.ClassicSupportBaseFillAngleOver.Value;
                profile.ClassicSupportBaseFillAngleOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileClassicSupportBaseFillAngleAsync(id, profile.ClassicSupportBaseFillAngle, profile.ClassicSupportBaseFillAngleOver);
            }
        }

        /// <summary>
        /// Commits the support shell loop count override. For example, override 2 over base 1
        /// leaves base 2 and override null.
        /// </summary>
        public virtual async Task CommitSupportShellLoopsCountAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportShellLoopsCountOver != null)
            {
                profile.SupportShellLoopsCount = profile.SupportShellLoopsCountOver.Value;
                profile.SupportShellLoopsCountOver = null;

                await _profileRepository.UpdateAsync(profile);

                // Called only on the commit path, so listeners get no message when there was
                // nothing pending.
                _hubService.OnUpdateProfileSupportShellLoopsCountAsync(id, profile.SupportShellLoopsCount, profile.SupportShellLoopsCountOver);
            }
        }

        /// <summary>
        /// Commits the support speed override by copying and clearing it, then saving and notifying
        /// in that order.
        /// </summary>
        public virtual async Task CommitSupportSpeedAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportSpeedOver != null)
            {
                profile.SupportSpeed = profile.SupportSpeedOver.Value;
                profile.SupportSpeedOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSupportSpeedAsync(id, profile.SupportSpeed, profile.SupportSpeedOver);
            }
        }

        /// <summary>
        /// Commits the air-gap switch override; the guard, copy, clear, save and notify steps match
        /// every other method here.
        /// </summary>
        public virtual async Task CommitSupportDoAirgapsAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportDoAirgapsOver != null)
            {
                profile.SupportDoAirgaps = profile.SupportDoAirgapsOver.Value;
                profile.SupportDoAirgapsOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSupportDoAirgapsAsync(id, profile.SupportDoAirgaps, profile.SupportDoAirgapsOver);
            }
        }

        /// <summary>
        /// Commits the top air gap override; a missing profile throws before any field is read.
        /// </summary>
        public virtual async Task CommitSupportAirGapTopAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportAirGapTopOver != null)
            {
                profile.SupportAirGapTop = profile.SupportAirGapTopOver.Value;
                profile.SupportAirGapTopOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSupportAirGapTopAsync(id, profile.SupportAirGapTop, profile.SupportAirGapTopOver);
            }
        }

        /// <summary>
        /// Commits the bottom air gap override, independent of the top gap: committing one leaves
        /// the other's override in place.
        /// </summary>
        public virtual async Task CommitSupportAirGapBottomAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SupportAirGapBottomOver != null)
            {
                profile.SupportAirGapBottom = profile.SupportAirGapBottomOver.Value;
                profile.SupportAirGapBottomOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSupportAirGapBottomAsync(id, profile.SupportAirGapBottom, profile.SupportAirGapBottomOver);
            }
        }

        /// <summary>
        /// Commits the classic support XY distance override through the same promote-and-clear
        /// steps.
        /// </summary>
        public virtual async Task CommitClassicSupportXYDistanceAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.ClassicSupportXYDistanceOver != null)
            {
                profile.ClassicSupportXYDistance = profile.ClassicSupportXYDistanceOver.Value;
                profile.ClassicSupportXYDistanceOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileClassicSupportXYDistanceAsync(id, profile.ClassicSupportXYDistance, profile.ClassicSupportXYDistanceOver);
            }
        }

        /// <summary>
        /// Commits the classic support expansion override; a null override means the method ends
        /// without a save.
        /// </summary>
        public virtual async Task CommitClassicSupportExpansionAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.ClassicSupportExpansionOver != null)
            {
                profile.ClassicSupportExpansion = profile.ClassicSupportExpansionOver.Value;
                profile.ClassicSupportExpansionOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileClassicSupportExpansionAsync(id, profile.ClassicSupportExpansion, profile.ClassicSupportExpansionOver);
            }
        }

        /// <summary>
        /// Commits the self-support distance coefficient override, saving before the hub is told.
        /// </summary>
        public virtual async Task CommitSelfSupportDistanceCoeffAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.SelfSupportDistanceCoeffOver != null)
            {
                profile.SelfSupportDistanceCoeff = profile.SelfSupportDistanceCoeffOver.Value;
                profile.SelfSupportDistanceCoeffOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileSelfSupportDistanceCoeffAsync(id, profile.SelfSupportDistanceCoeff, profile.SelfSupportDistanceCoeffOver);
            }
        }

        /// <summary>
        /// Commits the internal-support switch override by the same sequence; it does not touch the
        /// generate-support setting.
        /// </summary>
        public virtual async Task CommitGenerateInternalSupportAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.GenerateInternalSupportOver != null)
            {
                profile.GenerateInternalSupport = profile.GenerateInternalSupportOver.Value;
                profile.GenerateInternalSupportOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileGenerateInternalSupportAsync(id, profile.GenerateInternalSupport, profile.GenerateInternalSupportOver);
            }
        }

        /// <summary>
        /// Commits the wipe-tower switch override; the tower's position and size overrides are
        /// committed only by their own methods.
        /// </summary>
        public virtual async Task CommitGenerateWipeTowerAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.GenerateWipeTowerOver != null)
            {
                profile.GenerateWipeTower = profile.GenerateWipeTowerOver.Value;
                profile.GenerateWipeTowerOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileGenerateWipeTowerAsync(id, profile.GenerateWipeTower, profile.GenerateWipeTowerOver);
            }
        }

        /// <summary>
        /// Commits the wipe tower X position override. For example, override 150 over base 100 ends
        /// as base 150, override null, notify (id, 150, null).
        /// </summary>
        public virtual async Task CommitWipeTowerPosXAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.WipeTowerPosXOver != null)
            {
                profile.WipeTowerPosX = profile.WipeTowerPosXOver.Value;
                profile.WipeTowerPosXOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileWipeTowerPosXAsync(id, profile.WipeTowerPosX, profile.WipeTowerPosXOver);
            }
        }

        /// <summary>
        /// Commits the Y position override separately from X, so a pending X override is left
        /// untouched here and the reverse holds in the X method.
        /// </summary>
        public virtual async Task CommitWipeTowerPosYAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.WipeTowerPosYOver != null)
            {
                profile.WipeTowerPosY = profile.WipeTowerPosYOver.Value;
                profile.WipeTowerPosYOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileWipeTowerPosYAsync(id, profile.WipeTowerPosY, profile.WipeTowerPosYOver);
            }
        }

        /// <summary>
        /// Commits the wipe tower width override by copying it into the base field, clearing it,
        /// saving and notifying.
        /// </summary>
        public virtual async Task CommitWipeTowerWidthAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.WipeTowerWidthOver != null)
            {
                profile.WipeTowerWidth = profile.WipeTowerWidthOver.Value;
                profile.WipeTowerWidthOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileWipeTowerWidthAsync(id, profile.WipeTowerWidth, profile.WipeTowerWidthOver);
            }
        }

        /// <summary>
        /// Commits the wipe tower length override; width and length are committed independently of
        /// each other.
        /// </summary>
        public virtual async Task CommitWipeTowerLengthAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.WipeTowerLengthOver != null)
            {
                profile.WipeTowerLength = profile.WipeTowerLengthOver.Value;
                profile.WipeTowerLengthOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileWipeTowerLengthAsync(id, profile.WipeTowerLength, profile.WipeTowerLengthOver);
            }
        }

        /// <summary>
        /// Commits the wipe tower loop count override. For example, override 4 over base 3 leaves
        /// base 4 and override null.
        /// </summary>
        public virtual async Task CommitWipeTowerLoopsCountAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.WipeTowerLoopsCountOver != null)
            {
                profile.WipeTowerLoopsCount = profile.WipeTowerLoopsCountOver.Value;
                profile.WipeTowerLoopsCountOver = null;

                await _profileRepository.UpdateAsync(profile);

                _hubService.OnUpdateProfileWipeTowerLoopsCountAsync(id, profile.WipeTowerLoopsCount, profile.WipeTowerLoopsCountOver);
            }
        }

        /// <summary>
        /// Commits the wipe tower brim loop count override, the last setting handled here, using
        /// the same guarded promote-and-clear sequence.
        /// </summary>
        public virtual async Task CommitWipeTowerBrimLoopsCountAsync(ScopedId id)
        {
            var profile = await _profileRepository.ReadByIdAsync(id, false);
            if (profile == null) throw new Exception("Can't find profile");

            if (profile.WipeTowerBrimLoopsCountOver != null)
            {
                profile.WipeTowerBrimLoopsCount = profile.WipeTowerBrimLoopsCountOver.Value;
                profile.WipeTowerBrimLoopsCountOver = null;

                await _profileRepository.UpdateAsync(profile);

                // As elsewhere, the hub receives the committed value plus the override that is
                // null by this point.
                _hubService.OnUpdateProfileWipeTowerBrimLoopsCountAsync(id, profile.WipeTowerBrimLoopsCount, profile.WipeTowerBrimLoopsCountOver);
            }
        }

        #endregion

        /// <summary>
        /// Maps the names of four private fields to strings with the same text; each property is
        /// expression-bodied and returns its literal on every access, with no state of its own.
        /// </summary>
        public static class PrivateNames
        {
            public static string _hubService => "_hubService";
            public static string _profileLimits => "_profileLimits";
            public static string _profileMaterialService => "_profileMaterialService";
            public static string _profileRepository => "_profileRepository";
        }
    }
}
