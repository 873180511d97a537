using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using Aura2.SettingsDB.Helpers;

namespace Aura.Tests.Engine;

public class SettingsValueTests
{
    [Fact]
    public void Ranged_value_takes_the_default_when_out_of_range_and_drops_an_override_equal_to_the_base()
    {
        Assert.Equal(5, new ValueMaxMin<int>(12, null, 10, 0, 5).Total);
        var value = new ValueMaxMin<int>(3, 3, 10, 0, 5);
        Assert.False(value.HasOverride);
        Assert.Equal(5, new ValueMaxMin<int>(3, 42, 10, 0, 5).Total);
    }

    [Fact]
    public void Override_is_fixed_into_the_base_or_reset_away()
    {
        var value = new ValueSimple<int>(1, null) { Total = 4 };
        Assert.True(value.HasOverride);
        value.FixChanges();
        Assert.Equal((4, false), (value.BaseValue, value.HasOverride));

        value.Total = 7;
        value.ResetToBase();
        Assert.Equal((4, false), (value.Total, value.HasOverride));
    }

    [Fact]
    public void Ranged_value_round_trips_through_json_as_its_value_alone()
    {
        var json = JsonConvert.SerializeObject(new ValueMaxMin<double>(0.2, null, 1d, 0d, 0.5));
        Assert.Equal("0.2", json);
        Assert.Equal(0.2, JsonConvert.DeserializeObject<ValueMaxMin<double>>(json)!.Total);
    }

    [Fact]
    public void Total_set_on_a_value_with_no_base_becomes_its_override()
    {
        var value = new ValueSimple<string>(null) { Total = "0,90" };
        Assert.Equal(("0,90", true), (value.Total, value.HasOverride));
    }

    private sealed class Stored
    {
        public ValueSimple<double> Speed { get; set; }
        public double Ratio { get; set; }
    }

    [Fact]
    public void Whole_number_read_for_a_double_setting_is_widened_not_refused()
    {
        var stored = new Stored();
        PropertyParserHelper.SetValue(typeof(Stored).GetProperty(nameof(Stored.Speed))!, stored, 5L, DBNull.Value);
        PropertyParserHelper.SetValue(typeof(Stored).GetProperty(nameof(Stored.Ratio))!, stored, 2L, DBNull.Value);
        Assert.Equal((5.0, 2.0), (stored.Speed.Total, stored.Ratio));
    }
}
