/*
 * Writes a ValueMaxMin<T> to JSON as its Total alone and reads one T back into all five
 * constructor arguments.
 */
using System;
using Newtonsoft.Json;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.Helpers;

public class ValueMaxMinJsonConverter<T> : JsonConverter<ValueMaxMin<T>>
{
    public override void WriteJson(JsonWriter writer, ValueMaxMin<T> value, JsonSerializer serializer)
    {
        serializer.Serialize(writer, value.Total);
    }

    public override ValueMaxMin<T> ReadJson(JsonReader reader, Type objectType, ValueMaxMin<T> existingValue, bool hasExistingValue,
        JsonSerializer serializer)
    {
        var t = serializer.Deserialize<T>(reader);
        // A stored 5 reads back as (5, 5, 5, 5, 5).
        return new ValueMaxMin<T>(t, t, t, t, t);
    }
}
