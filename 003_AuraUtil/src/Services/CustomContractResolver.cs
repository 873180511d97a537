/*
 * Newtonsoft.Json contract resolver that lets a closed generic type use an open generic converter
 * named in its JsonConverter attribute, closing that converter over the same type arguments.
 */
namespace Aura.Util.Services;

using System;
using System.Reflection;
using System.Text.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

public class CustomContractResolver : DefaultContractResolver
{
    protected override JsonConverter ResolveContractConverter(Type objectType)
    {
        var typeInfo = objectType.GetTypeInfo();

        if (typeInfo.IsGenericType && !typeInfo.IsGenericTypeDefinition)
        {
            var converter = typeInfo.GetCustomAttribute<JsonConverterAttribute>();

            // Example: Box<int> marked with a converter of type BoxConverter<> gets
            // BoxConverter<int>, built with any ConverterParameters as constructor arguments;
            // every other type goes to the default lookup.
            if (converter != null && converter.ConverterType.GetTypeInfo().IsGenericTypeDefinition)
            {
                return (JsonConverter)Activator.CreateInstance
                (
                    converter.ConverterType.MakeGenericType(typeInfo.GenericTypeArguments),
                    converter.ConverterParameters
                );
            }
        }

        return base.ResolveContractConverter(objectType);
    }
}
