/*
 * Newtonsoft.Json converters for the settings model. SEMModelJsonConverter only reads. It inspects
 * the combinedSettings object and builds an SEMModel from either the composite pair
 * (ExtruderCSettings, CompositeSettings) or the plastic pair (ExtruderPSettings, PlasticSettings).
 * The value converters write a container as just its bare inner value. When reading, they rebuild
 * the container from that single value, so any separate override or limits it held before writing
 * are not restored.
 */
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Helpers
{
    public class SEMModelJsonConverter : JsonConverter<SEMModel> 
    {
        /// <summary>
        /// With CanWrite false, the serializer does not call WriteJson and serializes SEMModel with
        /// its default handling.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, SEMModel value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override SEMModel ReadJson(JsonReader reader, Type objectType, SEMModel existingValue, bool hasExistingValue,
            JsonSerializer serializer)
        {
            var jo = JObject.Load(reader);

            SlotSettings slotType;
            ExtruderCSettings combinedSettings;
            CompositeSettings compositeSettings;

            // A CompositeFilament key inside combinedSettings is the only signal that chooses
            // between the two settings families. A document without combinedSettings throws
            // NullReferenceException here.
            var isCombined = jo["combinedSettings"]["CompositeFilament"] != null;

            if (isCombined)
            {
                slotType = serializer.Deserialize<SlotSettings>(jo[nameof(SEMModel.Slot)].CreateReader());

                combinedSettings = serializer.Deserialize<ExtruderCSettings>(jo["combinedSettings"].CreateReader());
                compositeSettings = serializer.Deserialize<CompositeSettings>(jo["CompositeSettings"].CreateReader());

                return new SEMModel(null, slotType, combinedSettings, compositeSettings);
            }
            else
            {
                slotType = serializer.Deserialize<SlotSettings>(jo[nameof(SEMModel.Slot)].CreateReader());

                var plasticSettings = serializer.Deserialize<ExtruderPSettings>(jo["combinedSettings"].CreateReader());
                var cSettings2 = serializer.Deserialize<PlasticSettings>(jo["CompositeSettings"].CreateReader());

                return new SEMModel(null, slotType, plasticSettings, cSettings2);
            }
        }
    }

    //Converter para que cuando se deserializa un ValueSimple lo deserializa al tipo value y se usa por defecto en todas las valuessimple
    public class ValueSimpleJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType
                   && objectType.GetGenericTypeDefinition() == typeof(ValueSimple<>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // nameof yields just "Value", so the property is looked up on the runtime closed
            // generic type. Only that inner value is written, not the container.
            serializer.Serialize(writer, value.GetType().GetProperty(nameof(ValueSimple<bool>.Value)).GetValue(value));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var valueType = objectType.GetGenericArguments()[0];

            var value = serializer.Deserialize(reader, valueType);

            // The same deserialized value fills both constructor arguments; the second is the
            // override slot, as PropertyParserHelper.SetValue uses it.
            return Activator.CreateInstance(objectType, new object[] { value, value });
        }
    }

    //Converter para que cuando se deserializa un ValueMaxMin lo deserializa al tipo value y se usa por defecto en todas las valuesMaxMin
    public class ValueMaxMinJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType
                   && objectType.GetGenericTypeDefinition() == typeof(ValueMaxMin<>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value.GetType().GetProperty(nameof(ValueMaxMin<bool>.Value)).GetValue(value));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var valueType = objectType.GetGenericArguments()[0];

            var value = serializer.Deserialize(reader, valueType);

            // The five copies follow the value, override, max, min, default order used in
            // PropertyParserHelper.SetValue. After reading, the limits and default all equal the
            // read value; for example, a stored 0.4 yields max 0.4 and min 0.4.
            return Activator.CreateInstance(objectType, new object[] { value, value, value, value, value });
        }
    }

    public class ValueSimpleJsonConverter<T> : JsonConverter<ValueSimple<T>>
    {
        public override void WriteJson(JsonWriter writer, ValueSimple<T> value, JsonSerializer serializer)
        {
            // Writes Total, whereas the non-generic converter above writes Value.
            serializer.Serialize(writer, value.Total);
        }

        public override ValueSimple<T> ReadJson(JsonReader reader, Type objectType, ValueSimple<T> existingValue, bool hasExistingValue,
            JsonSerializer serializer)
        {
            var value = serializer.Deserialize<T>(reader);

            return new ValueSimple<T>(value, value);
        }
    }
}
