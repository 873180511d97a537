/*
 * Promotes pending per-setting overrides on a stored profile into its committed values, with one
 * method each for fiber, infill, inset, perimeter and skirt settings. Each method loads the
 * profile by id and throws if it is missing. It stops quietly when that setting's override is
 * null. Otherwise it copies the override into the base property, clears the override, saves the
 * profile through the repository and reports the setting's pair of values to the hub service. The
 * methods share only the repository and hub fields, do not call one another and can run in any
 * order, and each reloads the profile instead of reusing one from an earlier call.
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
    /// Commits the fiber tension release fraction override. It gives the template that every method
    /// below repeats for its own pair of properties. Example: base 0.5 with override 0.7 becomes
    /// base 0.7, override null, and the profile is saved and the hub is told (id, 0.7, null). With
    /// base 0.5 and override null, nothing changes.
    /// </summary>
    public virtual async Task CommitFiberTensionReleaseFractionAsync(ScopedId id)
    {
        // Reads the profile on each call. The same id goes to the hub later, so listeners can
        // match the update to this profile.
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        // A missing profile ends the method before any save or notification. It throws a plain
        // System.Exception, so callers cannot catch a narrower type for this case.
        if (profile == null)
            throw new Exception("Can't find profile");

        // A null override means no pending change. The method returns without saving or notifying,
        // so a second commit of the same setting does nothing.
        if (profile.FiberTensionReleaseFractionOver != null)
        {
            // The cast unwraps the override. It cannot fail here because the check above has
            // already ruled out null.
            profile.FiberTensionReleaseFraction = (double) profile.FiberTensionReleaseFractionOver;
            // The override is cleared before the save, so the stored profile no longer carries it.
            // If the order were swapped, it would persist and be applied again on the next commit.
            profile.FiberTensionReleaseFractionOver = null;
            // The save happens before the hub call, so listeners are told only about values that
            // have already been written.
            await _profileRepository.UpdateAsync(profile);
            // Sends the committed value and the override. After the clearing above, the override
            // is always null here, which tells listeners that no override remains.
            _hubService.OnUpdateProfileFiberTensionReleaseFractionAsync(id, profile.FiberTensionReleaseFraction, profile.FiberTensionReleaseFractionOver);
        }
    }

    /// <summary>
    /// Commits the after-cut extrusion multiplier override using the same load, check, copy, clear,
    /// save and notify sequence.
    /// </summary>
    public virtual async Task CommitFiberAfterCutExtrusionMultPAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.FiberAfterCutExtrusionMultPOver != null)
        {
            // Example: an override of 1.2 replaces any earlier base value, such as 1.0, so the
            // base reads 1.2 from now on.
            profile.FiberAfterCutExtrusionMultP = (double) profile.FiberAfterCutExtrusionMultPOver;
            profile.FiberAfterCutExtrusionMultPOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileFiberAfterCutExtrusionMultPAsync(id, profile.FiberAfterCutExtrusionMultP, profile.FiberAfterCutExtrusionMultPOver);
        }
    }

    /// <summary>
    /// Commits the generate-fiber-infill override. This is a flag, so the committed result is
    /// simply true or false.
    /// </summary>
    public virtual async Task CommitGenerateFiberInfillAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.GenerateFiberInfillOver != null)
        {
            // A pending false is still a value here. Only a null override skips the commit, so an
            // override of false turns a base of true into false.
            profile.GenerateFiberInfill = (bool) profile.GenerateFiberInfillOver;
            profile.GenerateFiberInfillOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateFiberInfillAsync(id, profile.GenerateFiberInfill, profile.GenerateFiberInfillOver);
        }
    }

    /// <summary>
    /// Commits the fiber infill type override. The type is held as a FiberInfillType enum value.
    /// </summary>
    public virtual async Task CommitInfillFTypeAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFTypeOver != null)
        {
            // The explicit cast to FiberInfillType keeps the enum member exactly as it was set in
            // the override.
            profile.InfillFType = (Aura2.Aura.Models.Enums.FiberInfillType) profile.InfillFTypeOver;
            profile.InfillFTypeOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTypeAsync(id, profile.InfillFType, profile.InfillFTypeOver);
        }
    }

    /// <summary>
    /// Commits the rhombic fill density override as an integer.
    /// </summary>
    public virtual async Task CommitInfillFRhombicFillDensityAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFRhombicFillDensityOver != null)
        {
            // Example: an override of 30 over a base of 20 leaves the base at 30 and the override
            // null.
            profile.InfillFRhombicFillDensity = (int) profile.InfillFRhombicFillDensityOver;
            profile.InfillFRhombicFillDensityOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFRhombicFillDensityAsync(id, profile.InfillFRhombicFillDensity, profile.InfillFRhombicFillDensityOver);
        }
    }

    /// <summary>
    /// Commits the first rib angle override for the rhombic infill.
    /// </summary>
    public virtual async Task CommitInfillFRhombicFirstRibAngleAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFRhombicFirstRibAngleOver != null)
        {
            // Only this angle changes. The second rib angle keeps its own pending override until
            // its own commit method runs.
            profile.InfillFRhombicFirstRibAngle = (int) profile.InfillFRhombicFirstRibAngleOver;
            profile.InfillFRhombicFirstRibAngleOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFRhombicFirstRibAngleAsync(id, profile.InfillFRhombicFirstRibAngle, profile.InfillFRhombicFirstRibAngleOver);
        }
    }

    /// <summary>
    /// Commits the second rib angle override for the rhombic infill, independently of the first.
    /// </summary>
    public virtual async Task CommitInfillFRhombicSecondRibAngleAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFRhombicSecondRibAngleOver != null)
        {
            // The hub call below carries only this property, so a client that commits both rib
            // angles sees two separate notifications.
            profile.InfillFRhombicSecondRibAngle = (int) profile.InfillFRhombicSecondRibAngleOver;
            profile.InfillFRhombicSecondRibAngleOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFRhombicSecondRibAngleAsync(id, profile.InfillFRhombicSecondRibAngle, profile.InfillFRhombicSecondRibAngleOver);
        }
    }

    /// <summary>
    /// Commits the anisogrid fill density override.
    /// </summary>
    public virtual async Task CommitInfillFAnisogridFillDensityAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFAnisogridFillDensityOver != null)
        {
            // Assigns the unwrapped integer, which is safe from a null failure because of the
            // guard above.
            profile.InfillFAnisogridFillDensity = (int) profile.InfillFAnisogridFillDensityOver;
            profile.InfillFAnisogridFillDensityOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFAnisogridFillDensityAsync(id, profile.InfillFAnisogridFillDensity, profile.InfillFAnisogridFillDensityOver);
        }
    }

    /// <summary>
    /// Commits the anisogrid fill angle override.
    /// </summary>
    public virtual async Task CommitInfillFAnisogridFillAngleAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFAnisogridFillAngleOver != null)
        {
            // The override value is taken as an int, so any range checking happens wherever the
            // override was set, not here.
            profile.InfillFAnisogridFillAngle = (int) profile.InfillFAnisogridFillAngleOver;
            profile.InfillFAnisogridFillAngleOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFAnisogridFillAngleAsync(id, profile.InfillFAnisogridFillAngle, profile.InfillFAnisogridFillAngleOver);
        }
    }

    /// <summary>
    /// Commits the anisogrid ribs angle override.
    /// </summary>
    public virtual async Task CommitInfillFAnisogridRibsAngleAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFAnisogridRibsAngleOver != null)
        {
            // Promotes only the ribs angle. The fill angle and density of the same infill are left
            // alone.
            profile.InfillFAnisogridRibsAngle = (int) profile.InfillFAnisogridRibsAngleOver;
            profile.InfillFAnisogridRibsAngleOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFAnisogridRibsAngleAsync(id, profile.InfillFAnisogridRibsAngle, profile.InfillFAnisogridRibsAngleOver);
        }
    }

    /// <summary>
    /// Commits the isogrid fill density override.
    /// </summary>
    public virtual async Task CommitInfillFIsogridFillDensityAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFIsogridFillDensityOver != null)
        {
            // Example: an override of 15 gives a stored base of 15, and the hub then receives (id,
            // 15, null).
            profile.InfillFIsogridFillDensity = (int) profile.InfillFIsogridFillDensityOver;
            profile.InfillFIsogridFillDensityOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFIsogridFillDensityAsync(id, profile.InfillFIsogridFillDensity, profile.InfillFIsogridFillDensityOver);
        }
    }

    /// <summary>
    /// Commits the isogrid fill angle override.
    /// </summary>
    public virtual async Task CommitInfillFIsogridFillAngleAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFIsogridFillAngleOver != null)
        {
            // The base value is not checked against the override before writing. An override equal
            // to the base still causes a save and a notification.
            profile.InfillFIsogridFillAngle = (int) profile.InfillFIsogridFillAngleOver;
            profile.InfillFIsogridFillAngleOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFIsogridFillAngleAsync(id, profile.InfillFIsogridFillAngle, profile.InfillFIsogridFillAngleOver);
        }
    }

    /// <summary>
    /// Commits the tetragrid fill density override.
    /// </summary>
    public virtual async Task CommitInfillFTetragridFillDensityAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFTetragridFillDensityOver != null)
        {
            // Unwraps and assigns the pending density, following the same path as the other
            // integer settings.
            profile.InfillFTetragridFillDensity = (int) profile.InfillFTetragridFillDensityOver;
            profile.InfillFTetragridFillDensityOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTetragridFillDensityAsync(id, profile.InfillFTetragridFillDensity, profile.InfillFTetragridFillDensityOver);
        }
    }

    /// <summary>
    /// Commits the tetragrid fill angle override.
    /// </summary>
    public virtual async Task CommitInfillFTetragridFillAngleAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFTetragridFillAngleOver != null)
        {
            // Only this one of the four tetragrid settings is promoted by this call.
            profile.InfillFTetragridFillAngle = (int) profile.InfillFTetragridFillAngleOver;
            profile.InfillFTetragridFillAngleOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTetragridFillAngleAsync(id, profile.InfillFTetragridFillAngle, profile.InfillFTetragridFillAngleOver);
        }
    }

    /// <summary>
    /// Commits the tetragrid ribs angle override.
    /// </summary>
    public virtual async Task CommitInfillFTetragridRibsAngleAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFTetragridRibsAngleOver != null)
        {
            // The integer override becomes the committed ribs angle.
            profile.InfillFTetragridRibsAngle = (int) profile.InfillFTetragridRibsAngleOver;
            profile.InfillFTetragridRibsAngleOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTetragridRibsAngleAsync(id, profile.InfillFTetragridRibsAngle, profile.InfillFTetragridRibsAngleOver);
        }
    }

    /// <summary>
    /// Commits the tetragrid side angle override.
    /// </summary>
    public virtual async Task CommitInfillFTetragridSideAngleAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFTetragridSideAngleOver != null)
        {
            // Unwraps the side angle. The null guard above keeps the cast from failing.
            profile.InfillFTetragridSideAngle = (int) profile.InfillFTetragridSideAngleOver;
            profile.InfillFTetragridSideAngleOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFTetragridSideAngleAsync(id, profile.InfillFTetragridSideAngle, profile.InfillFTetragridSideAngleOver);
        }
    }

    /// <summary>
    /// Commits the solid-fill angle list override. Unlike the other settings, this one holds a list
    /// rather than a scalar.
    /// </summary>
    public virtual async Task CommitInfillFSolidAngleListAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFSolidAngleListOver != null)
        {
            // The override object is assigned without a cast because both properties share a type.
            // After the next line, only the base property refers to it.
            profile.InfillFSolidAngleList = profile.InfillFSolidAngleListOver;
            profile.InfillFSolidAngleListOver = null;
            await _profileRepository.UpdateAsync(profile);
            // Listeners receive the list now held by the base property, along with the cleared
            // override.
            _hubService.OnUpdateProfileInfillFSolidAngleListAsync(id, profile.InfillFSolidAngleList, profile.InfillFSolidAngleListOver);
        }
    }

    /// <summary>
    /// Commits the anisogrid rib placement override, which is an AnisogridRibPlacement enum value.
    /// </summary>
    public virtual async Task CommitInfillFAnisogridRibPlacementAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFAnisogridRibPlacementOver != null)
        {
            // The cast restores the enum type from the override so it can go into the non-override
            // property.
            profile.InfillFAnisogridRibPlacement = (Aura2.Aura.Models.Enums.AnisogridRibPlacement) profile.InfillFAnisogridRibPlacementOver;
            profile.InfillFAnisogridRibPlacementOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFAnisogridRibPlacementAsync(id, profile.InfillFAnisogridRibPlacement, profile.InfillFAnisogridRibPlacementOver);
        }
    }

    /// <summary>
    /// Commits the generate-fiber-perimeters flag override.
    /// </summary>
    public virtual async Task CommitGenerateFiberPerimetersAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.GenerateFiberPerimetersOver != null)
        {
            // Unwraps the pending flag. Either true or false is committed, and only null is
            // skipped.
            profile.GenerateFiberPerimeters = (bool) profile.GenerateFiberPerimetersOver;
            profile.GenerateFiberPerimetersOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateFiberPerimetersAsync(id, profile.GenerateFiberPerimeters, profile.GenerateFiberPerimetersOver);
        }
    }

    /// <summary>
    /// Commits the override for the outer fiber inset count.
    /// </summary>
    public virtual async Task CommitInsetFOuterCountAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InsetFOuterCountOver != null)
        {
            // Example: an override of 2 over a base of 1 leaves the outer count at 2. The inner
            // count is untouched.
            profile.InsetFOuterCount = (int) profile.InsetFOuterCountOver;
            profile.InsetFOuterCountOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetFOuterCountAsync(id, profile.InsetFOuterCount, profile.InsetFOuterCountOver);
        }
    }

    /// <summary>
    /// Commits the override for the inner fiber inset count.
    /// </summary>
    public virtual async Task CommitInsetFInnerCountAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InsetFInnerCountOver != null)
        {
            // This is independent of the outer count, which has its own commit method.
            profile.InsetFInnerCount = (int) profile.InsetFInnerCountOver;
            profile.InsetFInnerCountOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetFInnerCountAsync(id, profile.InsetFInnerCount, profile.InsetFInnerCountOver);
        }
    }

    /// <summary>
    /// Commits the override for the outer inset count used with fiber.
    /// </summary>
    public virtual async Task CommitInsetXPOuterWithFiberCountAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InsetXPOuterWithFiberCountOver != null)
        {
            // The integer count moves from the override to the base before the override is
            // cleared.
            profile.InsetXPOuterWithFiberCount = (int) profile.InsetXPOuterWithFiberCountOver;
            profile.InsetXPOuterWithFiberCountOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXPOuterWithFiberCountAsync(id, profile.InsetXPOuterWithFiberCount, profile.InsetXPOuterWithFiberCountOver);
        }
    }

    /// <summary>
    /// Commits the override for the inner inset count used with fiber.
    /// </summary>
    public virtual async Task CommitInsetXPInnerWithFiberCountAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InsetXPInnerWithFiberCountOver != null)
        {
            // The committed inner count comes only from this override, and no other setting is
            // read.
            profile.InsetXPInnerWithFiberCount = (int) profile.InsetXPInnerWithFiberCountOver;
            profile.InsetXPInnerWithFiberCountOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXPInnerWithFiberCountAsync(id, profile.InsetXPInnerWithFiberCount, profile.InsetXPInnerWithFiberCountOver);
        }
    }

    /// <summary>
    /// Commits the InsetXFEW override as a double.
    /// </summary>
    public virtual async Task CommitInsetXFEWAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InsetXFEWOver != null)
        {
            // The value is copied from the override without change, with no rounding or clamping.
            profile.InsetXFEW = (double) profile.InsetXFEWOver;
            profile.InsetXFEWOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXFEWAsync(id, profile.InsetXFEW, profile.InsetXFEWOver);
        }
    }

    /// <summary>
    /// Commits the InsetXFExtrusionFPercent override.
    /// </summary>
    public virtual async Task CommitInsetXFExtrusionFPercentAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InsetXFExtrusionFPercentOver != null)
        {
            // The double is stored as given, so whatever scale the override used is kept.
            profile.InsetXFExtrusionFPercent = (double) profile.InsetXFExtrusionFPercentOver;
            profile.InsetXFExtrusionFPercentOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXFExtrusionFPercentAsync(id, profile.InsetXFExtrusionFPercent, profile.InsetXFExtrusionFPercentOver);
        }
    }

    /// <summary>
    /// Commits the InsetXFSpeedCoeff override.
    /// </summary>
    public virtual async Task CommitInsetXFSpeedCoeffAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InsetXFSpeedCoeffOver != null)
        {
            // Example: an override of 0.8 becomes the base, and the hub receives (id, 0.8, null).
            profile.InsetXFSpeedCoeff = (double) profile.InsetXFSpeedCoeffOver;
            profile.InsetXFSpeedCoeffOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInsetXFSpeedCoeffAsync(id, profile.InsetXFSpeedCoeff, profile.InsetXFSpeedCoeffOver);
        }
    }

    /// <summary>
    /// Commits the minimum perimeter length override.
    /// </summary>
    public virtual async Task CommitMinimumPerimeterLengthAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.MinimumPerimeterLengthOver != null)
        {
            // Unwraps the double length into the committed property.
            profile.MinimumPerimeterLength = (double) profile.MinimumPerimeterLengthOver;
            profile.MinimumPerimeterLengthOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileMinimumPerimeterLengthAsync(id, profile.MinimumPerimeterLength, profile.MinimumPerimeterLengthOver);
        }
    }

    /// <summary>
    /// Commits the generate-skirt flag override.
    /// </summary>
    public virtual async Task CommitGenerateSkirtAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.GenerateSkirtOver != null)
        {
            // A pending false turns off a base of true, because only null counts as no pending
            // change.
            profile.GenerateSkirt = (bool) profile.GenerateSkirtOver;
            profile.GenerateSkirtOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileGenerateSkirtAsync(id, profile.GenerateSkirt, profile.GenerateSkirtOver);
        }
    }

    /// <summary>
    /// Commits the skirt extrusion multiplier override.
    /// </summary>
    public virtual async Task CommitSkirtExtrusionMultPAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.SkirtExtrusionMultPOver != null)
        {
            // The multiplier is promoted exactly as stored in the override.
            profile.SkirtExtrusionMultP = (double) profile.SkirtExtrusionMultPOver;
            profile.SkirtExtrusionMultPOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSkirtExtrusionMultPAsync(id, profile.SkirtExtrusionMultP, profile.SkirtExtrusionMultPOver);
        }
    }

    /// <summary>
    /// Commits the skirt distance override.
    /// </summary>
    public virtual async Task CommitSkirtDistanceAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.SkirtDistanceOver != null)
        {
            // Example: an override of 3.0 over a base of 5.0 leaves the stored distance at 3.0.
            profile.SkirtDistance = (double) profile.SkirtDistanceOver;
            profile.SkirtDistanceOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSkirtDistanceAsync(id, profile.SkirtDistance, profile.SkirtDistanceOver);
        }
    }

    /// <summary>
    /// Commits the skirt loop count override.
    /// </summary>
    public virtual async Task CommitSkirtLoopsAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.SkirtLoopsOver != null)
        {
            // The loop count is unwrapped as an int and replaces the base value.
            profile.SkirtLoops = (int) profile.SkirtLoopsOver;
            profile.SkirtLoopsOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileSkirtLoopsAsync(id, profile.SkirtLoops, profile.SkirtLoopsOver);
        }
    }

    /// <summary>
    /// Commits the InfillFSolidEW override. It follows the same sequence as every other commit in
    /// this class.
    /// </summary>
    public virtual async Task CommitInfillFSolidEWAsync(ScopedId id)
    {
        Profile profile = await _profileRepository.ReadByIdAsync(id, false);
        if (profile == null)
            throw new Exception("Can't find profile");

        if (profile.InfillFSolidEWOver != null)
        {
            // The double override becomes the committed value, and clearing it below leaves
            // nothing pending for this setting.
            profile.InfillFSolidEW = (double) profile.InfillFSolidEWOver;
            profile.InfillFSolidEWOver = null;
            await _profileRepository.UpdateAsync(profile);
            _hubService.OnUpdateProfileInfillFSolidEWAsync(id, profile.InfillFSolidEW, profile.InfillFSolidEWOver);
        }
    }
}
