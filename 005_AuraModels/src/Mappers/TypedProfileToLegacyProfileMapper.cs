/*
 * Converts typed profile entities into the legacy Profile class. Map validates the entity and
 * seeds a Profile with the defaults from Profile.Create. It then overwrites those defaults with
 * the entity's matching properties, sets PrintMode from the entity type, and applies per-mode
 * rules. Each step runs after the ones before it, so later steps win. The list overload sends each
 * entity through the single-item Map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aura.Models.Entities;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Limits;

namespace Aura.Models.Mappers;

public class TypedProfileToLegacyProfileMapper
{
	public virtual Profile Map(ProfileBaseEntity typedProfile)
	{
		ArgumentNullException.ThrowIfNull(typedProfile, "typedProfile");
		ProfileLimits.ValidateOwnedSupportSettings(typedProfile);
		Profile profile = CreateLegacyProfileWithDefaults(typedProfile.Id);
		CopyMatchingProperties(typedProfile, profile);
		profile.PrintMode = GetCanonicalPrintMode(typedProfile);
		// Runs after the copy, so the values it forces override whatever the entity carried.
		ApplyModeSpecificLegacyRules(typedProfile, profile);
		return profile;
	}

	public virtual List<Profile> Map(IEnumerable<ProfileBaseEntity> typedProfiles)
	{
		ArgumentNullException.ThrowIfNull(typedProfiles, "typedProfiles");
		// ToList maps eagerly, so a null element throws right here from the single-item Map's null
		// check.
		return typedProfiles.Select(Map).ToList();
	}

	private static Profile CreateLegacyProfileWithDefaults(Guid id)
	{
		Profile profile = new Profile((id == Guid.Empty) ? Guid.NewGuid() : id);
		// Gives every matching writable property its default first, so any property the typed
		// entity cannot supply keeps that default.
		CopyMatchingProperties(Profile.Create(), profile);
		return profile;
	}

	private static string GetCanonicalPrintMode(ProfileBaseEntity typedProfile)
	{
		return typedProfile switch
		{
			SpeedyProfileEntity => "Speedy", 
			FortifiedProfileEntity => "Fortified", 
			ReinForcedProfileEntity => "ReinForced", 
			_ => throw new ArgumentOutOfRangeException("typedProfile", typedProfile.GetType().Name, "Unsupported typed profile entity."), 
		};
	}

	private static void ApplyModeSpecificLegacyRules(ProfileBaseEntity typedProfile, Profile legacyProfile)
	{
		// Speedy profiles turn fiber infill and fiber perimeters off, including their Over flags.
		// Fortified profiles zero the InfillS top and bottom layer counts and set their overrides
		// to null. ReinForced profiles pass through unchanged.
		if (!(typedProfile is SpeedyProfileEntity))
		{
			if (!(typedProfile is FortifiedProfileEntity))
			{
				if (typedProfile is ReinForcedProfileEntity)
				{
					return;
				}
				throw new ArgumentOutOfRangeException("typedProfile", typedProfile.GetType().Name, "Unsupported typed profile entity.");
			}
			legacyProfile.InfillSTopLayerCount = 0;
			legacyProfile.InfillSTopLayerCountOver = null;
			legacyProfile.InfillSBottomLayerCount = 0;
			legacyProfile.InfillSBottomLayerCountOver = null;
		}
		else
		{
			legacyProfile.GenerateFiberInfill = false;
			legacyProfile.GenerateFiberInfillOver = false;
			legacyProfile.GenerateFiberPerimeters = false;
			legacyProfile.GenerateFiberPerimetersOver = false;
		}
	}

	private static void CopyMatchingProperties(object source, object target)
	{
		// Unlike the DTO mapper, names here must match exactly, including case; a target property
		// stored under another JSON name (FLEWCoeff as FlewCoeff) is also found by that name.
		Dictionary<string, PropertyInfo> sourceProperties = (from property in source.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
			where property.CanRead
			select property).ToDictionary((PropertyInfo property) => property.Name, StringComparer.Ordinal);
		PropertyInfo[] properties = target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
		foreach (PropertyInfo targetProperty in properties)
		{
			// A target property is filled only when three things hold: a source property matches
			// it by name or by JSON name, the target type accepts the source type, and the target
			// has any setter, private ones included.
			if ((sourceProperties.TryGetValue(targetProperty.Name, out var sourceProperty) || (targetProperty.GetCustomAttribute<System.Text.Json.Serialization.JsonPropertyNameAttribute>() is { } json && sourceProperties.TryGetValue(json.Name, out sourceProperty))) && targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType) && CanWriteProperty(targetProperty))
			{
				object value = sourceProperty.GetValue(source);
				targetProperty.SetValue(target, CloneValueIfNeeded(value));
			}
		}
	}

	private static bool CanWriteProperty(PropertyInfo property)
	{
		return property.SetMethod != null;
	}

	private static object? CloneValueIfNeeded(object? value)
	{
		// Layer fan-speed arrays are rebuilt element by element, so the legacy Profile and the
		// typed entity never share them.
		if (value is LayersAndFanSpeedsModel[] layerSpeeds)
		{
			return layerSpeeds.Select((LayersAndFanSpeedsModel layer) => new LayersAndFanSpeedsModel
			{
				LayerIndex = layer.LayerIndex,
				AuxiliaryFanPowerPercentage = layer.AuxiliaryFanPowerPercentage,
				ExhaustFanPowerPercentage = layer.ExhaustFanPowerPercentage
			}).ToArray();
		}
		return value;
	}
}
