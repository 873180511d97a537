using Aura.Models.DTO.Settings;
using Aura.Models.Entities;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Mappers;
using Aura2.SettingsDB.Enums;

namespace Aura.Tests.Models;

/// <summary>
/// The profile mappings the settings requests rest on: stored profile to DTO and back, and legacy
/// profile to typed profile and back. Each field is given its own value, so a dropped or swapped
/// field shows up as a wrong value.
/// </summary>
public class ProfileMappingTests
{
    private static Profile DistinctProfile(string printMode)
    {
        var profile = Profile.Create();
        profile.PrintMode = printMode;
        profile.Name = "P1";
        profile.BrimLoops = 7;
        profile.MacroLayerHeight = 0.3;
        profile.FLThickness = 0.25;
        profile.FLEWCoeff = 1.15;
        profile.StartGCode = "G28";
        profile.InfillSBottomTopLayerCount = 4;
        profile.TopMostSkinInfillPattern = SolidInfillType.Concentric;
        profile.BottomSkinInfillPattern = SolidInfillType.Trihoneycomb;
        profile.TopMostSkinInfillExtendIntoPerimeterRatio = 0.6;
        profile.BottomSkinInfillExtendIntoPerimeterRatio = 0.9;
        profile.LayersAndFanSpeedsArray = [new LayersAndFanSpeedsModel { LayerIndex = 3, AuxiliaryFanPowerPercentage = 40, ExhaustFanPowerPercentage = 60 }];
        return profile;
    }

    private static void AssertDistinctFields(Profile expected, Profile actual)
    {
        Assert.Equal(expected.Name, actual.Name);
        Assert.Equal(expected.BrimLoops, actual.BrimLoops);
        Assert.Equal(expected.MacroLayerHeight, actual.MacroLayerHeight);
        Assert.Equal(expected.FLThickness, actual.FLThickness);
        Assert.Equal(expected.FLEWCoeff, actual.FLEWCoeff);
        Assert.Equal(expected.StartGCode, actual.StartGCode);
        Assert.Equal(expected.InfillSBottomTopLayerCount, actual.InfillSBottomTopLayerCount);
        Assert.Equal(expected.TopMostSkinInfillPattern, actual.TopMostSkinInfillPattern);
        Assert.Equal(expected.BottomSkinInfillPattern, actual.BottomSkinInfillPattern);
        Assert.Equal(expected.TopMostSkinInfillExtendIntoPerimeterRatio, actual.TopMostSkinInfillExtendIntoPerimeterRatio);
        Assert.Equal(expected.BottomSkinInfillExtendIntoPerimeterRatio, actual.BottomSkinInfillExtendIntoPerimeterRatio);
        var layer = Assert.Single(actual.LayersAndFanSpeedsArray);
        Assert.Equal((3, 40, 60), (layer.LayerIndex, layer.AuxiliaryFanPowerPercentage, layer.ExhaustFanPowerPercentage));
    }

    [Fact]
    public void Stored_profile_survives_the_dto_and_back()
    {
        var mapper = new ProfileMapper(new ProfileMaterialMapper());
        var profile = DistinctProfile("Speedy");

        ProfileDTO dto = mapper.Map(profile);
        Assert.Equal(profile.FLEWCoeff, dto.FlewCoeff);
        Assert.Equal(profile.StartGCode, dto.StartGcode);
        Assert.Equal(profile.InfillSBottomTopLayerCount, dto.InfillPSolidBottomTopLayerCount);

        var back = mapper.Map(dto);
        Assert.Equal(profile.Id, back.Id);
        AssertDistinctFields(profile, back);
    }

    [Theory]
    [InlineData("Speedy", typeof(SpeedyProfileEntity))]
    [InlineData("ReinForced", typeof(ReinForcedProfileEntity))]
    public void Legacy_profile_survives_the_typed_profile_and_back(string printMode, Type typedType)
    {
        var profile = DistinctProfile(printMode);

        var typed = new LegacyProfileToTypedProfileMapper().Map(profile);
        Assert.IsType(typedType, typed);
        Assert.Equal(printMode, typed.PrintMode);

        var back = new TypedProfileToLegacyProfileMapper().Map(typed);
        Assert.Equal(profile.Id, back.Id);
        Assert.Equal(printMode, back.PrintMode);
        AssertDistinctFields(profile, back);
    }

    [Fact]
    public void Fortified_profile_comes_back_without_top_and_bottom_solid_layers()
    {
        var profile = DistinctProfile("Fortified");
        profile.InfillSTopLayerCount = 3;
        profile.InfillSBottomLayerCount = 2;

        var back = new TypedProfileToLegacyProfileMapper().Map(new LegacyProfileToTypedProfileMapper().Map(profile));

        Assert.Equal("Fortified", back.PrintMode);
        Assert.Equal((0, 0), (back.InfillSTopLayerCount, back.InfillSBottomLayerCount));
        Assert.Equal(profile.MacroLayerHeight, back.MacroLayerHeight);
    }

    [Fact]
    public void Legacy_profile_with_an_unknown_print_mode_is_refused()
    {
        var mapper = new LegacyProfileToTypedProfileMapper();
        Assert.Throws<ArgumentOutOfRangeException>(() => mapper.Map(DistinctProfile("speedy")));
        Assert.Throws<ArgumentException>(() => mapper.Map(DistinctProfile(" ")));
    }

    [Fact]
    public void A_monolith_profile_built_from_a_model_keeps_allow_generate_fiber()
    {
        var profile = Profile.Create();
        (profile.IsUniversal, profile.AllowGenerateFiber) = (false, true);

        var entity = Aura.Monolith.Domain.Entities.Profile.FromAuraModel(new Aura.API.Contract.ScopedId(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()), profile);

        Assert.True(entity.AllowGenerateFiber);
    }
}
