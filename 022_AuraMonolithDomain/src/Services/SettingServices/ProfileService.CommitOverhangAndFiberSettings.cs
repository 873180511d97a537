/*
 * Moves a profile's pending override values into its committed settings, one setting per method,
 * covering overhang infill, inset, name, universal flag, fiber speed and length, and correction
 * move settings. Each method loads the profile by its ScopedId through _profileRepository and
 * throws if there is none. It acts only when that setting's paired Over property holds a value: it
 * copies that value into the base property, clears the override to null, saves the profile with
 * UpdateAsync and then reports the committed value and the now-null override through _hubService.
 * The methods share no state between calls apart from these two fields, and each touches only its
 * own pair of properties.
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
        /// Makes a pending GenerateOverhangInfill override permanent for the profile named by id.
        /// It reads, checks, copies, clears, saves and then notifies, and every other commit in
        /// this class follows the same steps. Worked case: with base A and override B, the profile
        /// ends with base B and a null override, the saved record matches, and the hub receives
        /// (id, B, null).
        /// </summary>
        public virtual async Task CommitGenerateOverhangInfillAsync(ScopedId id)
        {
            // The profile is read again on every commit, so the value promoted is whatever
            // override is stored at that moment, not a value the caller holds.
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                // A missing profile raises a plain System.Exception, so callers can only catch it
                // as the base type. In this case nothing is changed, saved or announced.
                throw new Exception("Can't find profile");
            }
            
            // If nothing is pending, the method returns without saving or notifying. A second
            // commit right after a first therefore does nothing beyond the read.
            if(profile.GenerateOverhangInfillOver is not null)
            {
                // .Value unwraps the nullable override, and the check above guarantees a value is
                // present here.
                profile.GenerateOverhangInfill = profile.GenerateOverhangInfillOver.Value;
                // The override is cleared before the save so the stored record no longer carries a
                // pending value. If it were cleared after UpdateAsync, the old override would stay
                // persisted.
                profile.GenerateOverhangInfillOver = null;
                // The save is awaited before the hub call. If UpdateAsync throws, the exception
                // propagates and no change is announced.
                await _profileRepository.UpdateAsync(profile);
                // The third argument is the override just set to null, so listeners always see
                // null there after a commit.
                _hubService.OnUpdateProfileGenerateOverhangInfillAsync(
                    id,
                    profile.GenerateOverhangInfill,
                    profile.GenerateOverhangInfillOver
                );
            }
        }
    

        /// <summary>
        /// Commits OverhangInfillTemperatureShift from its override. Example: with a shift of 0 and
        /// an override of 5, the profile ends with 5 and a null override, and the hub gets (id, 5,
        /// null).
        /// </summary>
        public virtual async Task CommitOverhangInfillTemperatureShiftAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            // A pending override of 0 is still a value, not null, so it is committed like any
            // other number.
            if(profile.OverhangInfillTemperatureShiftOver is not null)
            {
                profile.OverhangInfillTemperatureShift = profile.OverhangInfillTemperatureShiftOver.Value;
                profile.OverhangInfillTemperatureShiftOver = null;
                // The profile object is changed before this save. If UpdateAsync fails, this
                // in-memory instance already holds the committed value and a cleared override,
                // even though the hub was never told.
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileOverhangInfillTemperatureShiftAsync(
                    id,
                    profile.OverhangInfillTemperatureShift,
                    profile.OverhangInfillTemperatureShiftOver
                );
            }
        }
    

        /// <summary>
        /// Promotes OverhangInfillPExtrusionMultOver into OverhangInfillPExtrusionMult. The value
        /// is copied exactly as stored, with no scaling or range check in this method.
        /// </summary>
        public virtual async Task CommitOverhangInfillPExtrusionMultAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.OverhangInfillPExtrusionMultOver is not null)
            {
                // Only this one pair of properties changes. Every other pending override on the
                // profile stays as it was and needs its own commit call.
                profile.OverhangInfillPExtrusionMult = profile.OverhangInfillPExtrusionMultOver.Value;
                profile.OverhangInfillPExtrusionMultOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileOverhangInfillPExtrusionMultAsync(
                    id,
                    profile.OverhangInfillPExtrusionMult,
                    profile.OverhangInfillPExtrusionMultOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending OverhangInfillPSpeed override. Example: with the base at 40 and the
        /// override at 60, the base becomes 60 and the override becomes null, and after the save
        /// the hub receives (id, 60, null).
        /// </summary>
        public virtual async Task CommitOverhangInfillPSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.OverhangInfillPSpeedOver is not null)
            {
                profile.OverhangInfillPSpeed = profile.OverhangInfillPSpeedOver.Value;
                profile.OverhangInfillPSpeedOver = null;
                // The whole profile is passed to UpdateAsync, so any other in-memory change on
                // this instance would be saved together with this commit.
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileOverhangInfillPSpeedAsync(
                    id,
                    profile.OverhangInfillPSpeed,
                    profile.OverhangInfillPSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits OverhangInfillPFanSpeed from OverhangInfillPFanSpeedOver.
        /// OverhangInfillPOverrideFanSpeed is a separate setting with its own override, and this
        /// method leaves it untouched.
        /// </summary>
        public virtual async Task CommitOverhangInfillPFanSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.OverhangInfillPFanSpeedOver is not null)
            {
                profile.OverhangInfillPFanSpeed = profile.OverhangInfillPFanSpeedOver.Value;
                profile.OverhangInfillPFanSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                // Each setting has its own hub method, so listeners can tell which field changed
                // from the call alone.
                _hubService.OnUpdateProfileOverhangInfillPFanSpeedAsync(
                    id,
                    profile.OverhangInfillPFanSpeed,
                    profile.OverhangInfillPFanSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending OverhangInfillPOverrideFanSpeed value. It has no link to
        /// OverhangInfillPFanSpeed: committing one leaves the other's pending override in place.
        /// </summary>
        public virtual async Task CommitOverhangInfillPOverrideFanSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.OverhangInfillPOverrideFanSpeedOver is not null)
            {
                // The check above protects .Value here. Reading .Value on an empty nullable would
                // throw InvalidOperationException.
                profile.OverhangInfillPOverrideFanSpeed = profile.OverhangInfillPOverrideFanSpeedOver.Value;
                profile.OverhangInfillPOverrideFanSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileOverhangInfillPOverrideFanSpeedAsync(
                    id,
                    profile.OverhangInfillPOverrideFanSpeed,
                    profile.OverhangInfillPOverrideFanSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Promotes InsetXPExtrusionMultPOver into InsetXPExtrusionMultP. Because it is declared
        /// virtual, a subclass can replace this single commit without affecting the others.
        /// </summary>
        public virtual async Task CommitInsetXPExtrusionMultPAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.InsetXPExtrusionMultPOver is not null)
            {
                profile.InsetXPExtrusionMultP = profile.InsetXPExtrusionMultPOver.Value;
                profile.InsetXPExtrusionMultPOver = null;
                // The repository write comes before the notification, so anyone who reloads the
                // profile after a hub message sees the committed value.
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileInsetXPExtrusionMultPAsync(
                    id,
                    profile.InsetXPExtrusionMultP,
                    profile.InsetXPExtrusionMultPOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending InsetXPEWCoeff override. With the coefficient at 1 and the override
        /// at 1.2, the stored coefficient becomes 1.2 and the override is cleared.
        /// </summary>
        public virtual async Task CommitInsetXPEWCoeffAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.InsetXPEWCoeffOver is not null)
            {
                // The coefficient is not validated here. Whatever number the override holds
                // becomes the committed value.
                profile.InsetXPEWCoeff = profile.InsetXPEWCoeffOver.Value;
                profile.InsetXPEWCoeffOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileInsetXPEWCoeffAsync(
                    id,
                    profile.InsetXPEWCoeff,
                    profile.InsetXPEWCoeffOver
                );
            }
        }
    

        /// <summary>
        /// Commits InsetXPCount from its override. Example: with a count of 2 and a pending 3, the
        /// count becomes 3, the override becomes null, and the hub gets (id, 3, null).
        /// </summary>
        public virtual async Task CommitInsetXPCountAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.InsetXPCountOver is not null)
            {
                // If the override already equals the base value, the commit still saves and
                // notifies, because only the null check decides whether to act.
                profile.InsetXPCount = profile.InsetXPCountOver.Value;
                profile.InsetXPCountOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileInsetXPCountAsync(
                    id,
                    profile.InsetXPCount,
                    profile.InsetXPCountOver
                );
            }
        }
    

        /// <summary>
        /// Promotes InsetXPSpeedOver into InsetXPSpeed and then announces the change. As in every
        /// commit here, an absent override means no save and no message.
        /// </summary>
        public virtual async Task CommitInsetXPSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.InsetXPSpeedOver is not null)
            {
                profile.InsetXPSpeed = profile.InsetXPSpeedOver.Value;
                profile.InsetXPSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileInsetXPSpeedAsync(
                    id,
                    profile.InsetXPSpeed,
                    profile.InsetXPSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits a pending profile name. Unlike the other commits, the override is assigned as
        /// is, without .Value.
        /// </summary>
        public virtual async Task CommitNameAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            // A null NameOver skips the whole block, so this method never writes a null name into
            // Name.
            if(profile.NameOver is not null)
            {
                // An empty but non-null pending name passes the check above and is committed like
                // any other value.
                profile.Name = profile.NameOver;
                profile.NameOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileNameAsync(
                    id,
                    profile.Name,
                    profile.NameOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending IsUniversal override into IsUniversal, following the same read,
        /// check, copy, clear, save and notify order as the other commits.
        /// </summary>
        public virtual async Task CommitIsUniversalAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.IsUniversalOver is not null)
            {
                // Whatever the override holds is copied as is. This method does nothing else with
                // the flag.
                profile.IsUniversal = profile.IsUniversalOver.Value;
                profile.IsUniversalOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileIsUniversalAsync(
                    id,
                    profile.IsUniversal,
                    profile.IsUniversalOver
                );
            }
        }
    

        /// <summary>
        /// Commits FiberDoZHopAfterCut from FiberDoZHopAfterCutOver. Calling it twice makes one
        /// save and one hub message, because the first call clears the override.
        /// </summary>
        public virtual async Task CommitFiberDoZHopAfterCutAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberDoZHopAfterCutOver is not null)
            {
                profile.FiberDoZHopAfterCut = profile.FiberDoZHopAfterCutOver.Value;
                profile.FiberDoZHopAfterCutOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberDoZHopAfterCutAsync(
                    id,
                    profile.FiberDoZHopAfterCut,
                    profile.FiberDoZHopAfterCutOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending FiberPrintOrder override. The value is copied directly, and this
        /// method does not check it against any list of allowed orders.
        /// </summary>
        public virtual async Task CommitFiberPrintOrderAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberPrintOrderOver is not null)
            {
                profile.FiberPrintOrder = profile.FiberPrintOrderOver.Value;
                profile.FiberPrintOrderOver = null;
                // Because the change is saved first, a failed save leaves the hub silent and the
                // stored order unchanged from what the repository last held.
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberPrintOrderAsync(
                    id,
                    profile.FiberPrintOrder,
                    profile.FiberPrintOrderOver
                );
            }
        }
    

        /// <summary>
        /// Commits FiberStartMaxSpeed from its override. There is no comparison here with
        /// FiberStartMinSpeed or FiberStartMinLimitSpeed, so each start speed is committed on its
        /// own.
        /// </summary>
        public virtual async Task CommitFiberStartMaxSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberStartMaxSpeedOver is not null)
            {
                profile.FiberStartMaxSpeed = profile.FiberStartMaxSpeedOver.Value;
                profile.FiberStartMaxSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberStartMaxSpeedAsync(
                    id,
                    profile.FiberStartMaxSpeed,
                    profile.FiberStartMaxSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending FiberStartMinSpeed value. Committing the start speeds one at a time
        /// takes three separate reads, saves and hub messages.
        /// </summary>
        public virtual async Task CommitFiberStartMinSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberStartMinSpeedOver is not null)
            {
                profile.FiberStartMinSpeed = profile.FiberStartMinSpeedOver.Value;
                profile.FiberStartMinSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberStartMinSpeedAsync(
                    id,
                    profile.FiberStartMinSpeed,
                    profile.FiberStartMinSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Promotes FiberStartMinLimitSpeedOver into FiberStartMinLimitSpeed. Example: with the
        /// base at 5 and the override at 8, the base becomes 8 and the hub receives (id, 8, null).
        /// </summary>
        public virtual async Task CommitFiberStartMinLimitSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberStartMinLimitSpeedOver is not null)
            {
                profile.FiberStartMinLimitSpeed = profile.FiberStartMinLimitSpeedOver.Value;
                profile.FiberStartMinLimitSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberStartMinLimitSpeedAsync(
                    id,
                    profile.FiberStartMinLimitSpeed,
                    profile.FiberStartMinLimitSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits FiberNormalMaxSpeed from its override. The start, normal and finish groups each
        /// have their own max, min and min-limit pairs, and this method touches only the normal max
        /// pair.
        /// </summary>
        public virtual async Task CommitFiberNormalMaxSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberNormalMaxSpeedOver is not null)
            {
                profile.FiberNormalMaxSpeed = profile.FiberNormalMaxSpeedOver.Value;
                profile.FiberNormalMaxSpeedOver = null;
                // The save happens here, before the hub call below, in every commit method of this
                // class.
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberNormalMaxSpeedAsync(
                    id,
                    profile.FiberNormalMaxSpeed,
                    profile.FiberNormalMaxSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending FiberNormalMinSpeed override into FiberNormalMinSpeed. No check
        /// against FiberNormalMaxSpeed is made in this method.
        /// </summary>
        public virtual async Task CommitFiberNormalMinSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberNormalMinSpeedOver is not null)
            {
                profile.FiberNormalMinSpeed = profile.FiberNormalMinSpeedOver.Value;
                profile.FiberNormalMinSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberNormalMinSpeedAsync(
                    id,
                    profile.FiberNormalMinSpeed,
                    profile.FiberNormalMinSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits FiberNormalMinLimitSpeed from FiberNormalMinLimitSpeedOver. If no override is
        /// pending, the profile is still read but is left unchanged.
        /// </summary>
        public virtual async Task CommitFiberNormalMinLimitSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberNormalMinLimitSpeedOver is not null)
            {
                profile.FiberNormalMinLimitSpeed = profile.FiberNormalMinLimitSpeedOver.Value;
                profile.FiberNormalMinLimitSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberNormalMinLimitSpeedAsync(
                    id,
                    profile.FiberNormalMinLimitSpeed,
                    profile.FiberNormalMinLimitSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending FiberFinishMaxSpeed. With the finish max at 30 and the override at
        /// 25, the stored value becomes 25 and the override becomes null.
        /// </summary>
        public virtual async Task CommitFiberFinishMaxSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberFinishMaxSpeedOver is not null)
            {
                profile.FiberFinishMaxSpeed = profile.FiberFinishMaxSpeedOver.Value;
                profile.FiberFinishMaxSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberFinishMaxSpeedAsync(
                    id,
                    profile.FiberFinishMaxSpeed,
                    profile.FiberFinishMaxSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Promotes FiberFinishMinSpeedOver into FiberFinishMinSpeed and then tells the hub the
        /// committed value together with a null override.
        /// </summary>
        public virtual async Task CommitFiberFinishMinSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberFinishMinSpeedOver is not null)
            {
                profile.FiberFinishMinSpeed = profile.FiberFinishMinSpeedOver.Value;
                profile.FiberFinishMinSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberFinishMinSpeedAsync(
                    id,
                    profile.FiberFinishMinSpeed,
                    profile.FiberFinishMinSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits FiberFinishMinLimitSpeed from its override. A missing profile throws before any
        /// finish setting is touched.
        /// </summary>
        public virtual async Task CommitFiberFinishMinLimitSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberFinishMinLimitSpeedOver is not null)
            {
                profile.FiberFinishMinLimitSpeed = profile.FiberFinishMinLimitSpeedOver.Value;
                profile.FiberFinishMinLimitSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberFinishMinLimitSpeedAsync(
                    id,
                    profile.FiberFinishMinLimitSpeed,
                    profile.FiberFinishMinLimitSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending OverrideCorrectionSegmentSpeed value. This is an ordinary setting
        /// whose own pending value lives in OverrideCorrectionSegmentSpeedOver, and it is committed
        /// the same way as the rest.
        /// </summary>
        public virtual async Task CommitOverrideCorrectionSegmentSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.OverrideCorrectionSegmentSpeedOver is not null)
            {
                profile.OverrideCorrectionSegmentSpeed = profile.OverrideCorrectionSegmentSpeedOver.Value;
                profile.OverrideCorrectionSegmentSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileOverrideCorrectionSegmentSpeedAsync(
                    id,
                    profile.OverrideCorrectionSegmentSpeed,
                    profile.OverrideCorrectionSegmentSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits CorrectionMoveSpeed from CorrectionMoveSpeedOver. CorrectionMoveFiberFeedrate is
        /// a separate field with its own commit method.
        /// </summary>
        public virtual async Task CommitCorrectionMoveSpeedAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.CorrectionMoveSpeedOver is not null)
            {
                profile.CorrectionMoveSpeed = profile.CorrectionMoveSpeedOver.Value;
                profile.CorrectionMoveSpeedOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileCorrectionMoveSpeedAsync(
                    id,
                    profile.CorrectionMoveSpeed,
                    profile.CorrectionMoveSpeedOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending CorrectionMoveFiberFeedrate override. Example: with the base at 100
        /// and the override at 80, the base becomes 80, the override becomes null, and the hub
        /// receives (id, 80, null).
        /// </summary>
        public virtual async Task CommitCorrectionMoveFiberFeedrateAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.CorrectionMoveFiberFeedrateOver is not null)
            {
                profile.CorrectionMoveFiberFeedrate = profile.CorrectionMoveFiberFeedrateOver.Value;
                profile.CorrectionMoveFiberFeedrateOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileCorrectionMoveFiberFeedrateAsync(
                    id,
                    profile.CorrectionMoveFiberFeedrate,
                    profile.CorrectionMoveFiberFeedrateOver
                );
            }
        }
    

        /// <summary>
        /// Commits FiberMinRadius from its override. The radius is copied without a bounds check,
        /// so a zero or negative pending value is committed unchanged.
        /// </summary>
        public virtual async Task CommitFiberMinRadiusAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberMinRadiusOver is not null)
            {
                profile.FiberMinRadius = profile.FiberMinRadiusOver.Value;
                profile.FiberMinRadiusOver = null;
                // The profile is saved only when an override was present, so a radius commit with
                // nothing pending leaves the repository untouched.
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberMinRadiusAsync(
                    id,
                    profile.FiberMinRadius,
                    profile.FiberMinRadiusOver
                );
            }
        }
    

        /// <summary>
        /// Promotes FiberMaxArcSegmentLengthOver into FiberMaxArcSegmentLength, following the same
        /// read, check, copy, clear, save and notify order as the other commits.
        /// </summary>
        public virtual async Task CommitFiberMaxArcSegmentLengthAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberMaxArcSegmentLengthOver is not null)
            {
                profile.FiberMaxArcSegmentLength = profile.FiberMaxArcSegmentLengthOver.Value;
                profile.FiberMaxArcSegmentLengthOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberMaxArcSegmentLengthAsync(
                    id,
                    profile.FiberMaxArcSegmentLength,
                    profile.FiberMaxArcSegmentLengthOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending FiberStartLength. FiberSlowLength and FiberTensionLength are
        /// separate fields, each committed by its own method.
        /// </summary>
        public virtual async Task CommitFiberStartLengthAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberStartLengthOver is not null)
            {
                profile.FiberStartLength = profile.FiberStartLengthOver.Value;
                profile.FiberStartLengthOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberStartLengthAsync(
                    id,
                    profile.FiberStartLength,
                    profile.FiberStartLengthOver
                );
            }
        }
    

        /// <summary>
        /// Commits FiberSlowLength from its override. With the base at 10 and a pending 12, the
        /// result is a base of 12 and a cleared override.
        /// </summary>
        public virtual async Task CommitFiberSlowLengthAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberSlowLengthOver is not null)
            {
                profile.FiberSlowLength = profile.FiberSlowLengthOver.Value;
                profile.FiberSlowLengthOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberSlowLengthAsync(
                    id,
                    profile.FiberSlowLength,
                    profile.FiberSlowLengthOver
                );
            }
        }
    

        /// <summary>
        /// Commits the pending FiberTensionLength override. FiberTensionFeedrate is committed
        /// separately, so changing both takes two calls.
        /// </summary>
        public virtual async Task CommitFiberTensionLengthAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberTensionLengthOver is not null)
            {
                profile.FiberTensionLength = profile.FiberTensionLengthOver.Value;
                profile.FiberTensionLengthOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberTensionLengthAsync(
                    id,
                    profile.FiberTensionLength,
                    profile.FiberTensionLengthOver
                );
            }
        }
    

        /// <summary>
        /// Commits FiberTensionFeedrate from FiberTensionFeedrateOver. As with every commit above,
        /// the hub is called only after UpdateAsync has completed.
        /// </summary>
        public virtual async Task CommitFiberTensionFeedrateAsync(ScopedId id)
        {
            Profile? profile = await _profileRepository.ReadByIdAsync(id);
            if (profile is null)
            {
                throw new Exception("Can't find profile");
            }
            
            if(profile.FiberTensionFeedrateOver is not null)
            {
                profile.FiberTensionFeedrate = profile.FiberTensionFeedrateOver.Value;
                profile.FiberTensionFeedrateOver = null;
                await _profileRepository.UpdateAsync(profile);
                _hubService.OnUpdateProfileFiberTensionFeedrateAsync(
                    id,
                    profile.FiberTensionFeedrate,
                    profile.FiberTensionFeedrateOver
                );
            }
        }
    }
