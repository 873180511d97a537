/*
 * Lets a closed generic type take its converter from a [JsonConverter] attribute that names an
 * open generic converter, by closing that converter over the type's own generic arguments.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Aura2.SettingsDB.Helpers
{
    public sealed class CustomContractResolver : DefaultContractResolver
    {
        protected override JsonConverter ResolveContractConverter(Type objectType)
        {
            var typeInfo = objectType.GetTypeInfo();
            if (!typeInfo.IsGenericType || typeInfo.IsGenericTypeDefinition)
            {
                return base.ResolveContractConverter(objectType);
            }

            var converterAttribute = typeInfo.GetCustomAttribute<JsonConverterAttribute>();
            // For Box<int> marked with typeof(BoxConverter<>), this builds BoxConverter<int> and
            // passes the attribute's ConverterParameters. Every other case falls back to the
            // default resolution.
            return converterAttribute == null ||
                   !converterAttribute.ConverterType.GetTypeInfo().IsGenericTypeDefinition
                ? base.ResolveContractConverter(objectType)
                : (JsonConverter)Activator.CreateInstance(
                    converterAttribute.ConverterType.MakeGenericType(typeInfo.GenericTypeArguments),
                    converterAttribute.ConverterParameters);
        }
    }
}
