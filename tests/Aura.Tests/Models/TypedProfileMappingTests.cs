using System.Reflection;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Entities;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Limits;
using Aura.Models.Mappers;

namespace Aura.Tests.Models;

/// <summary>
/// The typed mappers: a stored typed profile is read as its DTO and an update comes
/// back as the entity. Every setting of the typed entity that its DTO holds under the same type is
/// given its own value (inside its limits, which the mapping repairs otherwise), so a setting the
/// DTO drops, or one that lands in a neighbour, shows up as a wrong value.
/// </summary>
public class TypedProfileMappingTests
{
    private static object? DistinctValue(PropertyInfo property, int i)
    {
        var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
        var limit = typeof(ProfileLimits).GetProperty(property.Name.EndsWith("Over") ? property.Name[..^4] : property.Name)
            ?.GetValue(new ProfileLimits());
        return limit switch
        {
            ValueInfoLimit<double> range when type == typeof(double) =>
                range.Min + Math.Clamp(range.Max - range.Min, 0, 1000) * (i % 89 + 1) / 97.0,
            ValueInfoLimit<int> range when type == typeof(int) => (int)(range.Min + i % (Math.Clamp((long)range.Max - range.Min, 0, 1000) + 1)),
            _ when type == typeof(double) => i + 0.25,
            _ when type == typeof(int) => i,
            _ when type == typeof(string) => "v" + i,
            _ when type == typeof(bool) => i % 2 == 0,
            _ when type.IsEnum => Enum.GetValues(type).GetValue(i % Enum.GetValues(type).Length),
            _ => null,
        };
    }

    [Theory]
    [InlineData("Speedy")]
    [InlineData("ReinForced")]
    [InlineData("Fortified")]
    public void Typed_profile_survives_the_dto_and_back(string printMode)
    {
        var legacy = Profile.Create();
        legacy.PrintMode = printMode;
        var entity = new LegacyProfileToTypedProfileMapper().Map(legacy);
        var dtoType = new TypedProfileEntityToDtoMapper().Map(entity).GetType();

        // Aliases of older names read back as null and are left alone; the height slowdown keeps
        // its valid start/end order.
        var given = new Dictionary<string, object?>();
        var i = 0;
        foreach (var property in entity.GetType().GetProperties().Where(p => p.CanWrite && p.DeclaringType != typeof(ProfileBaseEntity)
                     && !p.Name.StartsWith("Legacy") && !p.Name.Contains("Slowdown")
                     && dtoType.GetProperty(p.Name)?.PropertyType == p.PropertyType))
        {
            if (DistinctValue(property, ++i) is not { } value) continue;
            property.SetValue(entity, value);
            given[property.Name] = value;
        }

        ProfileBaseDTO dto = new TypedProfileEntityToDtoMapper().Map(entity);
        var toEntity = new TypedProfileDtoToEntityMapper();
        // The copy (as every with-expression makes) goes back, so the records' copy constructors count too.
        ProfileBaseEntity back = (dto with { }) switch
        {
            SpeedyProfileDTO speedy => toEntity.Map(speedy),
            ReinForcedProfileDTO reinForced => toEntity.Map(reinForced),
            FortifiedProfileDTO fortified => toEntity.Map(fortified),
            _ => throw new InvalidOperationException(dto.GetType().Name),
        };

        Assert.Equal(printMode, back.PrintMode);
        Assert.True(given.Count > 250, given.Count.ToString());
        var wrong = given.Where(g => !Equals(back.GetType().GetProperty(g.Key)!.GetValue(back), g.Value))
            .Select(g => $"{g.Key}: {g.Value} -> {back.GetType().GetProperty(g.Key)!.GetValue(back)}").ToList();
        Assert.True(wrong.Count == 0, string.Join("\n", wrong));
    }
}
