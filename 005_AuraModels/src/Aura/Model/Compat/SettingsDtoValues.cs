using System;
using System.Linq;
using System.Reflection;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura.Model.Compat
{
    /// <summary>
    /// Fills a settings record from a stored record the way BaseSettings reads a database row:
    /// every DataName property takes the DTO value of the same name, with the DTO's "...Over"
    /// value as its override, wrapped by PropertyParserHelper with the property's own limits.
    /// A DTO without the value, or holding null, leaves the property as it was. otherNames pairs a
    /// property with the DTO value that carries it under another name.
    /// </summary>
    internal static class SettingsDtoValues
    {
        public static void Fill(BaseSettings settings, object dto, params (string Property, string DtoName)[] otherNames)
        {
            var dtoType = dto.GetType();
            foreach (var property in settings.GetType().GetProperties())
            {
                var dataName = property.GetCustomAttribute<DataNameAttribute>();
                if (dataName == null || property.SetMethod == null)
                    continue;

                var otherName = otherNames.FirstOrDefault(n => n.Property == property.Name).DtoName;
                var source = dtoType.GetProperty(otherName ?? property.Name) ?? dtoType.GetProperty(dataName.Name);
                var value = source?.GetValue(dto);
                if (value == null)
                    continue;

                var overValue = dtoType.GetProperty(source.Name + "Over")?.GetValue(dto);
                property.SetValue(settings, value, overValue);
            }
        }

        /// <summary>
        /// The values a mapper declares itself (no DataName, so no stored limits): each takes the DTO
        /// value of the same name; a ValueSimple keeps value and override, a ValueMaxMin holds the
        /// resolved total (the override when set, else the value).
        /// </summary>
        public static void FillDeclared(object settings, Type declaringType, object dto)
        {
            var dtoType = dto.GetType();
            foreach (var property in declaringType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (property.SetMethod == null)
                    continue;
                var source = dtoType.GetProperty(property.Name);
                var value = source?.GetValue(dto);
                if (value == null)
                    continue;
                var overValue = dtoType.GetProperty(source.Name + "Over")?.GetValue(dto);

                var type = property.PropertyType;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ValueSimple<>))
                {
                    var t = type.GetGenericArguments()[0];
                    property.SetValue(settings, Activator.CreateInstance(type, To(value, t), overValue == null ? null : To(overValue, t)));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ValueMaxMin<>))
                {
                    property.SetValue(settings, Activator.CreateInstance(type, To(overValue ?? value, type.GetGenericArguments()[0])));
                }
                else if (type.IsInstanceOfType(value) || !(value is IConvertible))
                {
                    if (type.IsInstanceOfType(value))
                        property.SetValue(settings, value);
                }
                else
                {
                    property.SetValue(settings, To(value, type));
                }
            }
        }

        private static object To(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return Enum.ToObject(target, value);
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
