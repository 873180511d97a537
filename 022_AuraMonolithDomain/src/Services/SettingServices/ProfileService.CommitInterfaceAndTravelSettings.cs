/*
 * Moves pending override values on a stored profile into their committed settings, one setting per
 * method. The settings cover support interfaces, macro-layer ratios, travel and retraction,
 * G-code, the description and overhang insets. Every method follows the same sequence: load the
 * profile by ScopedId through _profileRepository and throw an Exception if it is missing. Then,
 * only when the setting's "Over" field holds a value, it copies that value into the base field,
 * clears the "Over" field, saves with UpdateAsync and reports the new pair to _hubService. With no
 * pending override a call neither saves nor notifies, so repeated calls are harmless, and no
 * method here needs another to have run first.
 */
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.API.Contract;
using Aura2.Aura.Models.Enums;

namespace Aura.Monolith.Domain.Services.SettingServices;

public partial class ProfileService
{
    /// <summary>
    /// Commits the pending top-interface generation setting. Every later method repeats this exact
    /// shape for its own field pair, so the notes on this method's steps apply to them too.
    /// </summary>
    public virtual async Task CommitGenerateSupportTopInterfaceAsync(ScopedId id)
    {
        // The profile is re-read on every call rather than passed in, so the commit works on
        // whatever the repository currently holds for this id.
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        // A missing profile stops the commit before any field is touched, so nothing is saved or
        // broadcast for an unknown id.
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        // HasValue is the pending-override test for these settings; without an override the method
        // returns with no save and no hub message.
        if (profile.GenerateSupportTopInterfaceOver.HasValue)
        {
            // Example: with base value A and pending override B, the base becomes B here. The
            // override is cleared next so the same value cannot be committed twice.
            profile.GenerateSupportTopInterface = profile.GenerateSupportTopInterfaceOver.Value;
            // Clearing the override before the save makes the persisted profile carry the
            // committed value with nothing left pending.
            profile.GenerateSupportTopInterfaceOver = null;

            // Saving comes before the hub call, so anyone reacting to the notification and reading
            // the profile back sees the committed state.
            await _profileRepository.UpdateAsync(profile);
            // The hub receives the id, the committed value and the now-null override, so listeners
            // can drop any pending-change display. The call is issued without await, after the
            // save has finished.
            _hubService.OnUpdateProfileGenerateSupportTopInterfaceAsync(id, profile.GenerateSupportTopInterface, profile.GenerateSupportTopInterfaceOver);
        }
    }
                
    /// <summary>
    /// Same commit for the bottom-interface generation setting. GenerateSupportBottomInterfaceOver
    /// replaces GenerateSupportBottomInterface, and a call with no pending override changes
    /// nothing.
    /// </summary>
    public virtual async Task CommitGenerateSupportBottomInterfaceAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.GenerateSupportBottomInterfaceOver.HasValue)
        {
            profile.GenerateSupportBottomInterface = profile.GenerateSupportBottomInterfaceOver.Value;
            profile.GenerateSupportBottomInterfaceOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateSupportBottomInterfaceAsync(id, profile.GenerateSupportBottomInterface, profile.GenerateSupportBottomInterfaceOver);
        }
    }
                
    /// <summary>
    /// Commits the top-interface layer count. For example, a stored count of 2 with a pending 3
    /// ends as count 3 with a null override, and the hub is told (id, 3, null).
    /// </summary>
    public virtual async Task CommitSupportTopInterfaceLayerCountAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.SupportTopInterfaceLayerCountOver.HasValue)
        {
            profile.SupportTopInterfaceLayerCount = profile.SupportTopInterfaceLayerCountOver.Value;
            profile.SupportTopInterfaceLayerCountOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSupportTopInterfaceLayerCountAsync(id, profile.SupportTopInterfaceLayerCount, profile.SupportTopInterfaceLayerCountOver);
        }
    }
                
    /// <summary>
    /// Commits the bottom-interface layer count the same way. Committing twice in a row is harmless
    /// because the second call finds the override already null and returns.
    /// </summary>
    public virtual async Task CommitSupportBottomInterfaceLayerCountAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.SupportBottomInterfaceLayerCountOver.HasValue)
        {
            profile.SupportBottomInterfaceLayerCount = profile.SupportBottomInterfaceLayerCountOver.Value;
            profile.SupportBottomInterfaceLayerCountOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSupportBottomInterfaceLayerCountAsync(id, profile.SupportBottomInterfaceLayerCount, profile.SupportBottomInterfaceLayerCountOver);
        }
    }
                
    /// <summary>
    /// Promotes SupportInterfaceExtrusionMultrPOver into SupportInterfaceExtrusionMultrP. The value
    /// is copied as it is, and this method applies no range check of its own.
    /// </summary>
    public virtual async Task CommitSupportInterfaceExtrusionMultrPAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.SupportInterfaceExtrusionMultrPOver.HasValue)
        {
            profile.SupportInterfaceExtrusionMultrP = profile.SupportInterfaceExtrusionMultrPOver.Value;
            profile.SupportInterfaceExtrusionMultrPOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSupportInterfaceExtrusionMultrPAsync(id, profile.SupportInterfaceExtrusionMultrP, profile.SupportInterfaceExtrusionMultrPOver);
        }
    }
                
    /// <summary>
    /// Commits the support-interface shell loop count. A missing profile raises the same generic
    /// Exception as the other commits, before the override is examined.
    /// </summary>
    public virtual async Task CommitSupportInterfaceShellLoopsCountAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.SupportInterfaceShellLoopsCountOver.HasValue)
        {
            profile.SupportInterfaceShellLoopsCount = profile.SupportInterfaceShellLoopsCountOver.Value;
            profile.SupportInterfaceShellLoopsCountOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSupportInterfaceShellLoopsCountAsync(id, profile.SupportInterfaceShellLoopsCount, profile.SupportInterfaceShellLoopsCountOver);
        }
    }
                
    /// <summary>
    /// Commits SupportInterfaceEWCoeff from its override. The hub message carries the committed
    /// value and a null override, so listeners see both halves of the pair after the change.
    /// </summary>
    public virtual async Task CommitSupportInterfaceEWCoeffAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.SupportInterfaceEWCoeffOver.HasValue)
        {
            profile.SupportInterfaceEWCoeff = profile.SupportInterfaceEWCoeffOver.Value;
            profile.SupportInterfaceEWCoeffOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSupportInterfaceEWCoeffAsync(id, profile.SupportInterfaceEWCoeff, profile.SupportInterfaceEWCoeffOver);
        }
    }
                
    /// <summary>
    /// Commits the support-interface fill density. For instance, a base of 50 with a pending 80
    /// stores 80 and broadcasts (id, 80, null).
    /// </summary>
    public virtual async Task CommitSupportInterfaceFillDensityAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.SupportInterfaceFillDensityOver.HasValue)
        {
            profile.SupportInterfaceFillDensity = profile.SupportInterfaceFillDensityOver.Value;
            profile.SupportInterfaceFillDensityOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSupportInterfaceFillDensityAsync(id, profile.SupportInterfaceFillDensity, profile.SupportInterfaceFillDensityOver);
        }
    }
                
    /// <summary>
    /// Commits the support-interface speed. An override equal to the current value still counts as
    /// pending, so it is saved and broadcast like a real change.
    /// </summary>
    public virtual async Task CommitSupportInterfaceSpeedAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.SupportInterfaceSpeedOver.HasValue)
        {
            profile.SupportInterfaceSpeed = profile.SupportInterfaceSpeedOver.Value;
            profile.SupportInterfaceSpeedOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSupportInterfaceSpeedAsync(id, profile.SupportInterfaceSpeed, profile.SupportInterfaceSpeedOver);
        }
    }
                
    /// <summary>
    /// Commits the tree-interface infill type. Only a null override means nothing is pending, so
    /// any non-null value, including the type's default, is applied.
    /// </summary>
    public virtual async Task CommitTreeInterfaceSupportInfillTypeAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.TreeInterfaceSupportInfillTypeOver.HasValue)
        {
            profile.TreeInterfaceSupportInfillType = profile.TreeInterfaceSupportInfillTypeOver.Value;
            profile.TreeInterfaceSupportInfillTypeOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileTreeInterfaceSupportInfillTypeAsync(id, profile.TreeInterfaceSupportInfillType, profile.TreeInterfaceSupportInfillTypeOver);
        }
    }
                
    /// <summary>
    /// Commits MacroLayerHeight only. The ratio settings below each have their own commit, so this
    /// call leaves their overrides pending.
    /// </summary>
    public virtual async Task CommitMacroLayerHeightAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.MacroLayerHeightOver.HasValue)
        {
            profile.MacroLayerHeight = profile.MacroLayerHeightOver.Value;
            profile.MacroLayerHeightOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileMacroLayerHeightAsync(id, profile.MacroLayerHeight, profile.MacroLayerHeightOver);
        }
    }
                
    /// <summary>
    /// Commits Inset0RatioToMacro alone. The profile is read fresh here, so an earlier separate
    /// commit of another field on the same profile is already reflected in what is loaded.
    /// </summary>
    public virtual async Task CommitInset0RatioToMacroAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.Inset0RatioToMacroOver.HasValue)
        {
            profile.Inset0RatioToMacro = profile.Inset0RatioToMacroOver.Value;
            profile.Inset0RatioToMacroOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInset0RatioToMacroAsync(id, profile.Inset0RatioToMacro, profile.Inset0RatioToMacroOver);
        }
    }
                
    /// <summary>
    /// Commits InsetXPRatioToMacro. The only fields this method assigns are the base value and its
    /// override.
    /// </summary>
    public virtual async Task CommitInsetXPRatioToMacroAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.InsetXPRatioToMacroOver.HasValue)
        {
            profile.InsetXPRatioToMacro = profile.InsetXPRatioToMacroOver.Value;
            profile.InsetXPRatioToMacroOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXPRatioToMacroAsync(id, profile.InsetXPRatioToMacro, profile.InsetXPRatioToMacroOver);
        }
    }
                
    /// <summary>
    /// Commits InfillRatioToMacro. When InfillRatioToMacroOver is null the method returns after the
    /// read, with no repository write and no hub traffic.
    /// </summary>
    public virtual async Task CommitInfillRatioToMacroAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.InfillRatioToMacroOver.HasValue)
        {
            profile.InfillRatioToMacro = profile.InfillRatioToMacroOver.Value;
            profile.InfillRatioToMacroOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillRatioToMacroAsync(id, profile.InfillRatioToMacro, profile.InfillRatioToMacroOver);
        }
    }
                
    /// <summary>
    /// Commits SupportThickRatioToMacro in the same order as the others: read, check, copy, clear,
    /// save, notify. That order keeps the hub message behind the stored change.
    /// </summary>
    public virtual async Task CommitSupportThickRatioToMacroAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.SupportThickRatioToMacroOver.HasValue)
        {
            profile.SupportThickRatioToMacro = profile.SupportThickRatioToMacroOver.Value;
            profile.SupportThickRatioToMacroOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSupportThickRatioToMacroAsync(id, profile.SupportThickRatioToMacro, profile.SupportThickRatioToMacroOver);
        }
    }
                
    /// <summary>
    /// Commits the Z-hop setting. The hub call sits inside the HasValue branch, so listeners hear
    /// nothing when there was no override to apply.
    /// </summary>
    public virtual async Task CommitDoZHopAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.DoZHopOver.HasValue)
        {
            profile.DoZHop = profile.DoZHopOver.Value;
            profile.DoZHopOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileDoZHopAsync(id, profile.DoZHop, profile.DoZHopOver);
        }
    }
                
    /// <summary>
    /// Commits the avoid-crossing-perimeters setting by moving DoAvoidCrossingPerimetersOver into
    /// DoAvoidCrossingPerimeters and clearing the override.
    /// </summary>
    public virtual async Task CommitDoAvoidCrossingPerimetersAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.DoAvoidCrossingPerimetersOver.HasValue)
        {
            profile.DoAvoidCrossingPerimeters = profile.DoAvoidCrossingPerimetersOver.Value;
            profile.DoAvoidCrossingPerimetersOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileDoAvoidCrossingPerimetersAsync(id, profile.DoAvoidCrossingPerimeters, profile.DoAvoidCrossingPerimetersOver);
        }
    }
                
    /// <summary>
    /// Commits the inner offset coefficient for avoid-crossing travel. This method does not read
    /// DoAvoidCrossingPerimeters, so it commits whether or not that switch has been committed.
    /// </summary>
    public virtual async Task CommitAvoidCrossingInnerOffsetCoeffAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.AvoidCrossingInnerOffsetCoeffOver.HasValue)
        {
            profile.AvoidCrossingInnerOffsetCoeff = profile.AvoidCrossingInnerOffsetCoeffOver.Value;
            profile.AvoidCrossingInnerOffsetCoeffOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileAvoidCrossingInnerOffsetCoeffAsync(id, profile.AvoidCrossingInnerOffsetCoeff, profile.AvoidCrossingInnerOffsetCoeffOver);
        }
    }
                
    /// <summary>
    /// Commits the outer offset coefficient, the counterpart of the inner one above. Each has its
    /// own override, its own save and its own hub message.
    /// </summary>
    public virtual async Task CommitAvoidCrossingOuterOffsetCoeffAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.AvoidCrossingOuterOffsetCoeffOver.HasValue)
        {
            profile.AvoidCrossingOuterOffsetCoeff = profile.AvoidCrossingOuterOffsetCoeffOver.Value;
            profile.AvoidCrossingOuterOffsetCoeffOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileAvoidCrossingOuterOffsetCoeffAsync(id, profile.AvoidCrossingOuterOffsetCoeff, profile.AvoidCrossingOuterOffsetCoeffOver);
        }
    }
                
    /// <summary>
    /// Commits DoRetractOnlyWhenCrossingPerimeters. If UpdateAsync throws, the method ends before
    /// the hub call, so no notification goes out for an unsaved change.
    /// </summary>
    public virtual async Task CommitDoRetractOnlyWhenCrossingPerimetersAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.DoRetractOnlyWhenCrossingPerimetersOver.HasValue)
        {
            profile.DoRetractOnlyWhenCrossingPerimeters = profile.DoRetractOnlyWhenCrossingPerimetersOver.Value;
            profile.DoRetractOnlyWhenCrossingPerimetersOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileDoRetractOnlyWhenCrossingPerimetersAsync(id, profile.DoRetractOnlyWhenCrossingPerimeters, profile.DoRetractOnlyWhenCrossingPerimetersOver);
        }
    }
                
    /// <summary>
    /// Commits DoRetractOnLayerChange. The override is already cleared on the loaded profile when
    /// the save runs, so a failed save leaves only that in-memory copy changed.
    /// </summary>
    public virtual async Task CommitDoRetractOnLayerChangeAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.DoRetractOnLayerChangeOver.HasValue)
        {
            profile.DoRetractOnLayerChange = profile.DoRetractOnLayerChangeOver.Value;
            profile.DoRetractOnLayerChangeOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileDoRetractOnLayerChangeAsync(id, profile.DoRetractOnLayerChange, profile.DoRetractOnLayerChangeOver);
        }
    }
                
    /// <summary>
    /// Commits DoCoastAtEnd from DoCoastAtEndOver when one is pending.
    /// </summary>
    public virtual async Task CommitDoCoastAtEndAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.DoCoastAtEndOver.HasValue)
        {
            profile.DoCoastAtEnd = profile.DoCoastAtEndOver.Value;
            profile.DoCoastAtEndOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileDoCoastAtEndAsync(id, profile.DoCoastAtEnd, profile.DoCoastAtEndOver);
        }
    }
                
    /// <summary>
    /// Commits DoWipeNozzle. Like every method here it takes only the profile id, because the new
    /// value comes from the stored override rather than from the caller.
    /// </summary>
    public virtual async Task CommitDoWipeNozzleAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.DoWipeNozzleOver.HasValue)
        {
            profile.DoWipeNozzle = profile.DoWipeNozzleOver.Value;
            profile.DoWipeNozzleOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileDoWipeNozzleAsync(id, profile.DoWipeNozzle, profile.DoWipeNozzleOver);
        }
    }
                
    /// <summary>
    /// Commits InfillExtensionIntoPerimeters. For example, a stored 10 with a pending 15 becomes
    /// 15, and the hub gets (id, 15, null).
    /// </summary>
    public virtual async Task CommitInfillExtensionIntoPerimetersAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.InfillExtensionIntoPerimetersOver.HasValue)
        {
            profile.InfillExtensionIntoPerimeters = profile.InfillExtensionIntoPerimetersOver.Value;
            profile.InfillExtensionIntoPerimetersOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillExtensionIntoPerimetersAsync(id, profile.InfillExtensionIntoPerimeters, profile.InfillExtensionIntoPerimetersOver);
        }
    }
                
    /// <summary>
    /// Commits MinLayerTimeForSlowing from its pending override; with none pending the stored value
    /// is left untouched.
    /// </summary>
    public virtual async Task CommitMinLayerTimeForSlowingAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.MinLayerTimeForSlowingOver.HasValue)
        {
            profile.MinLayerTimeForSlowing = profile.MinLayerTimeForSlowingOver.Value;
            profile.MinLayerTimeForSlowingOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileMinLayerTimeForSlowingAsync(id, profile.MinLayerTimeForSlowing, profile.MinLayerTimeForSlowingOver);
        }
    }
                
    /// <summary>
    /// Commits TrimGapRatio from its pending override; a null override leaves the stored ratio
    /// untouched and nothing is sent.
    /// </summary>
    public virtual async Task CommitTrimGapRatioAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.TrimGapRatioOver.HasValue)
        {
            profile.TrimGapRatio = profile.TrimGapRatioOver.Value;
            profile.TrimGapRatioOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileTrimGapRatioAsync(id, profile.TrimGapRatio, profile.TrimGapRatioOver);
        }
    }
                
    /// <summary>
    /// Commits the start G-code. Unlike the earlier settings, this override is tested with "is not
    /// null" and assigned directly rather than through .Value.
    /// </summary>
    public virtual async Task CommitStartGCodeAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        // Any non-null override is committed, whatever its content; only null means no start code
        // is pending.
        if (profile.StartGCodeOver is not null)
        {
            profile.StartGCode = profile.StartGCodeOver;
            profile.StartGCodeOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileStartGCodeAsync(id, profile.StartGCode, profile.StartGCodeOver);
        }
    }
                
    /// <summary>
    /// Commits the end G-code with the same null test as the start code. The two fields are
    /// committed independently of each other.
    /// </summary>
    public virtual async Task CommitEndGCodeAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.EndGCodeOver is not null)
        {
            profile.EndGCode = profile.EndGCodeOver;
            profile.EndGCodeOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileEndGCodeAsync(id, profile.EndGCode, profile.EndGCodeOver);
        }
    }
                
    /// <summary>
    /// Commits the profile description. As with the G-code fields, the pending text is assigned
    /// directly and the override set to null before saving.
    /// </summary>
    public virtual async Task CommitDescriptionAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.DescriptionOver is not null)
        {
            profile.Description = profile.DescriptionOver;
            profile.DescriptionOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileDescriptionAsync(id, profile.Description, profile.DescriptionOver);
        }
    }
                
    /// <summary>
    /// Commits GenerateOverhangInsets. The overhang-inset flow multiplier and speed below have
    /// their own commits and are not promoted by this call.
    /// </summary>
    public virtual async Task CommitGenerateOverhangInsetsAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.GenerateOverhangInsetsOver.HasValue)
        {
            profile.GenerateOverhangInsets = profile.GenerateOverhangInsetsOver.Value;
            profile.GenerateOverhangInsetsOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateOverhangInsetsAsync(id, profile.GenerateOverhangInsets, profile.GenerateOverhangInsetsOver);
        }
    }
                
    /// <summary>
    /// Commits OverhangInsetPFlowMultiplier. For example, a stored 1.0 with a pending 0.9 stores
    /// 0.9 and broadcasts (id, 0.9, null).
    /// </summary>
    public virtual async Task CommitOverhangInsetPFlowMultiplierAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.OverhangInsetPFlowMultiplierOver.HasValue)
        {
            profile.OverhangInsetPFlowMultiplier = profile.OverhangInsetPFlowMultiplierOver.Value;
            profile.OverhangInsetPFlowMultiplierOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileOverhangInsetPFlowMultiplierAsync(id, profile.OverhangInsetPFlowMultiplier, profile.OverhangInsetPFlowMultiplierOver);
        }
    }
                
    /// <summary>
    /// Commits OverhangInsetPSpeed. A profile with no pending speed is read but neither saved nor
    /// announced.
    /// </summary>
    public virtual async Task CommitOverhangInsetPSpeedAsync(ScopedId id)
    {
        var profile = await _profileRepository.ReadByIdAsync(id);
        
        if (profile is null)
        {
            throw new Exception("Can't find profile");
        }

        if (profile.OverhangInsetPSpeedOver.HasValue)
        {
            profile.OverhangInsetPSpeed = profile.OverhangInsetPSpeedOver.Value;
            profile.OverhangInsetPSpeedOver = null;

            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileOverhangInsetPSpeedAsync(id, profile.OverhangInsetPSpeed, profile.OverhangInsetPSpeedOver);
        }
    }
                }
