/*
 * Turns typed profile entities into their matching DTOs by reflection. Each per-type Map overload
 * calls MapToDto, which builds a blank DTO, copies the public properties whose names and types
 * line up, and then sets a fixed PrintMode. The base-type overload chooses among these overloads
 * by the entity's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Entities;
using Aura.Models.Entities.TypedProfiles;

namespace Aura.Models.Mappers;

public class TypedProfileEntityToDtoMapper
{
	public virtual SpeedyProfileDTO Map(SpeedyProfileEntity entity)
	{
		return MapToDto<SpeedyProfileEntity, SpeedyProfileDTO>(entity, "Speedy");
	}

	public virtual ReinForcedProfileDTO Map(ReinForcedProfileEntity entity)
	{
		return MapToDto<ReinForcedProfileEntity, ReinForcedProfileDTO>(entity, "ReinForced");
	}

	public virtual FortifiedProfileDTO Map(FortifiedProfileEntity entity)
	{
		return MapToDto<FortifiedProfileEntity, FortifiedProfileDTO>(entity, "Fortified");
	}

	/// <summary>
	/// Any other subclass of ProfileBaseEntity ends in an ArgumentOutOfRangeException that carries
	/// its type name.
	/// </summary>
	public virtual ProfileBaseDTO Map(ProfileBaseEntity entity)
	{
		return entity switch
		{
			SpeedyProfileEntity entity2 => Map(entity2), 
			ReinForcedProfileEntity entity3 => Map(entity3), 
			FortifiedProfileEntity entity4 => Map(entity4), 
			_ => throw new ArgumentOutOfRangeException("entity", entity.GetType().Name, "Unsupported typed profile entity."), 
		};
	}

	private static TDto MapToDto<TEntity, TDto>(TEntity entity, string printMode)
		where TEntity : ProfileBaseEntity
		where TDto : ProfileBaseDTO
	{
		ArgumentNullException.ThrowIfNull(entity, "entity");
		// GetUninitializedObject runs no constructor and no initializers, so any DTO property that
		// finds no match in the entity stays zero or null.
		TDto val = (TDto)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(TDto));
		CopyMatchingProperties(entity, val);
		// Setting PrintMode after the copy overrides any PrintMode value taken from the entity.
		SetProperty(val, "PrintMode", printMode);
		return val;
	}

	private static void CopyMatchingProperties(object source, object target)
	{
		// Names are matched ignoring case, so two readable source properties whose names differ
		// only in case make ToDictionary throw.
		Dictionary<string, PropertyInfo> sourceProperties = (from property in source.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
			where property.CanRead
			select property).ToDictionary((PropertyInfo property) => property.Name, StringComparer.OrdinalIgnoreCase);
		PropertyInfo[] properties = target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
		foreach (PropertyInfo targetProperty in properties)
		{
			// SetMethod is also non-null for private and init-only setters, so those targets get
			// written too.
			if (CanWriteProperty(targetProperty) && sourceProperties.TryGetValue(targetProperty.Name, out var sourceProperty))
			{
				Type underlyingType = Nullable.GetUnderlyingType(targetProperty.PropertyType);
				// A type mismatch skips the property silently; for example, an int? source into an
				// int target fails both checks, so the target keeps its default.
				if (targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType) || (underlyingType != null && underlyingType.IsAssignableFrom(sourceProperty.PropertyType)))
				{
					object value = sourceProperty.GetValue(source);
					targetProperty.SetValue(target, CloneValueIfNeeded(value));
				}
			}
		}
	}

	private static void SetProperty(object target, string propertyName, object value)
	{
		PropertyInfo property = target.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
		if (!(property == null) && CanWriteProperty(property))
		{
			property.SetValue(target, value);
		}
	}

	private static bool CanWriteProperty(PropertyInfo property)
	{
		return property.SetMethod != null;
	}

	private static object? CloneValueIfNeeded(object? value)
	{
		// Builds a new array of new elements, so the DTO never shares this array with the entity,
		// while any other reference value is passed through as is.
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
