/*
 * Fills one settings property on an entity by reflection, from a raw stored value and an optional
 * override, wrapping them in the ValueSimple or ValueMaxMin container that the property's type
 * asks for. SetValue reads the property's Default, MinValue and MaxValue attributes and normalizes
 * boxed numbers: longs are narrowed to int, and ints and longs are widened to double for
 * ValueMaxMin<double>. It then picks one branch by comparing the property type against a fixed
 * list. Guid, string, bool, int, double, DateTime and two enum types are set directly, with no
 * wrapper. CheckValue is a standalone range check that swaps an out-of-range number for a default.
 */
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Helpers
{
    public static class PropertyParserHelper
    {
        [ExcludeFromCodeCoverage]
        public static void SetValue(this PropertyInfo property, object entity, object valueObject, object overValueObject)
        {
            // A database NULL override becomes a real null, so the containers receive null rather
            // than the DBNull singleton.
            var nullableValue = (overValueObject == DBNull.Value) ? null : overValueObject;

            // Attributes are read for every property, but only the ValueMaxMin branches use them.
            // Those branches unbox them to the exact numeric type, so a ValueMaxMin<int> property
            // needs int-valued Default, MinValue and MaxValue attributes. A missing attribute
            // leaves null, which throws when unboxed at the constructor call.
            var defaultAttribute = Attribute.GetCustomAttribute(property, typeof(DefaultAttribute)) as DefaultAttribute;
            object defaultValue = (defaultAttribute == null) ? null : defaultAttribute.Value;
            var minValueAttribute = Attribute.GetCustomAttribute(property, typeof(MinValueAttribute)) as MinValueAttribute;
            object minValue = (minValueAttribute == null) ? null : minValueAttribute.Value;
            var maxValueAttribute = Attribute.GetCustomAttribute(property, typeof(MaxValueAttribute)) as MaxValueAttribute;
            object maxValue = (maxValueAttribute == null) ? null : maxValueAttribute.Value;

            // Only the double-ranged container gets widening, because its branch unboxes with
            // (double), which throws for a boxed int or long. Example: a value read as long 5
            // becomes double 5.0 here, so the long-to-int narrowing below no longer matches it.
            var isMaxMinType = property.PropertyType == typeof(ValueMaxMin<double>);

            if (isMaxMinType)
            {
                if (valueObject is int)
                {
                    var intValueObject = (int)valueObject;
                    valueObject = (double)intValueObject;
                }
                else if (valueObject is long)
                {
                    var intValueObject = (long)valueObject;
                    valueObject = (double)intValueObject;
                }

                // The override is widened the same way, so an override of int 3 reaches the
                // container as 3.0.
                if (nullableValue is int)
                {
                    var intValueObject = (int)nullableValue;
                    nullableValue = (double)intValueObject;
                }
                else if (overValueObject is long)
                {
                    var intValueObject = (long)nullableValue;
                    nullableValue = (double)intValueObject;
                }
            }



            //Si el valor del valueObject es un long, lo guardamos como un int, ya que en el json los numeros por defecto se guardan como long
            if (valueObject is long)
            {
                var ob = (long)valueObject;

                // ValueMaxMin<long> properties keep the long. Every other property sees an int, so
                // a stored 7L reaches the (int) unboxing in the int branches as 7. Values outside
                // the int range do not survive this cast intact.
                if (property.PropertyType != typeof(ValueMaxMin<long>))
                {
                    valueObject = (int)ob;
                }
            }

            //Si el valor del override es un long, lo guardamos como un int, ya que en el json los numeros por defecto se guardan como long
            if (nullableValue is long)
            {
                var ob = (long)nullableValue;

                if (property.PropertyType != typeof(ValueMaxMin<long>))
                {
                    nullableValue = (int)ob;
                }
            }


            // Each branch except the plain double ones unboxes to the exact target type; a boxed
            // value of another type throws InvalidCastException instead of being converted.
            if (property.PropertyType == typeof(ValueSimple<string>))
            {
                // A null stored value casts to a null string without error, so the container is
                // built with a null value.
                var value = new ValueSimple<string>((string)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<double>))
            {
                var value = new ValueSimple<double>(Convert.ToDouble(valueObject), nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueMaxMin<int>))
            {
                // Argument order is value, override, max, min, default; max and min come in the
                // opposite order from CheckValue's parameters.
                var value = new ValueMaxMin<int>((int)valueObject, nullableValue, (int)maxValue, (int)minValue, (int)defaultValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueMaxMin<double>))
            {
                var value = new ValueMaxMin<double>((double)valueObject, nullableValue, (double)maxValue, (double)minValue, (double)defaultValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<bool>))
            {
                var value = new ValueSimple<bool>((bool)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<KinematicsType>))
            {
                // When the enum's underlying type is int, a boxed int unboxes straight to it. That
                // is how numbers narrowed to int above reach this and the following enum branches;
                // a boxed long would throw.
                var value = new ValueSimple<KinematicsType>((KinematicsType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<Aura.Models.Enums.PostprocessorType>))
            {
                var value = new ValueSimple<Aura.Models.Enums.PostprocessorType>((Aura.Models.Enums.PostprocessorType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<SlotType>))
            {
                var value = new ValueSimple<SlotType>((SlotType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<FiberPrintOrder>))
            {
                var value = new ValueSimple<FiberPrintOrder>((FiberPrintOrder)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<AnisogridRibPlacement>))
            {
                var value = new ValueSimple<AnisogridRibPlacement>((AnisogridRibPlacement)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<SeamStartPositionType>))
            {
                var value = new ValueSimple<SeamStartPositionType>((SeamStartPositionType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<SeamDistributionPositionType>))
            {
                var value = new ValueSimple<SeamDistributionPositionType>((SeamDistributionPositionType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<InfillType>))
            {
                var value = new ValueSimple<InfillType>((InfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<FiberInfillType>))
            {
                var value = new ValueSimple<FiberInfillType>((FiberInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<MaskType>))
            {
                var value = new ValueSimple<MaskType>((MaskType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<Color>))
            {
                // Colors are stored as HTML strings; ColorTranslator.FromHtml turns "#FF0000" into
                // red, and a null override stays null instead of being parsed.
                var value = new ValueSimple<Color>(ColorTranslator.FromHtml((string)valueObject), (nullableValue != null) ? (object)ColorTranslator.FromHtml((string)nullableValue) : null);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(Guid))
            {
                // Guid.Parse throws FormatException on a malformed string.
                var value = Guid.Parse((string)valueObject);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(string))
            {
                property.SetValue(entity, (string)valueObject);
            }
            else if (property.PropertyType == typeof(bool))
            {
                property.SetValue(entity, (bool)valueObject);
            }
            else if (property.PropertyType == typeof(int))
            {
                // A number read as long has already been narrowed to int above; a boxed double
                // throws here.
                property.SetValue(entity, (int)valueObject);
            }
            else if (property.PropertyType == typeof(double))
            {
                property.SetValue(entity, Convert.ToDouble(valueObject));
            }
            else if (property.PropertyType == typeof(DateTime))
            {
                // DateTime.Parse uses the current culture, so the stored text must match that
                // culture's date format.
                property.SetValue(entity, DateTime.Parse((string)valueObject));
            }
            else if (property.PropertyType == typeof(RepeatQuestion))
            {
                // Parsing via ToString accepts both a member name and its number. For example, int
                // 2 becomes the string "2" and maps to the member whose value is 2.
                property.SetValue(entity, (RepeatQuestion)Enum.Parse(typeof(RepeatQuestion), valueObject.ToString()));
            }
            else if (property.PropertyType == typeof(LM.Enums.EditionPackage))
            {
                property.SetValue(entity, (LM.Enums.EditionPackage)Enum.Parse(typeof(LM.Enums.EditionPackage), valueObject.ToString()));
            }
            else if (property.PropertyType == typeof(ValueSimple<SupportInfillType>))
            {
                var value = new ValueSimple<SupportInfillType>((SupportInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<SupportType>))
            {
                var value = new ValueSimple<SupportType>((SupportType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<NormalSupportStyle>))
            {
                var value = new ValueSimple<NormalSupportStyle>((NormalSupportStyle)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<ClassicSupportBodyInfillType>))
            {
                var value = new ValueSimple<ClassicSupportBodyInfillType>((ClassicSupportBodyInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<TreeSupportBodyInfillType>))
            {
                var value = new ValueSimple<TreeSupportBodyInfillType>((TreeSupportBodyInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<TreeSupportHybridNormalInfillType>))
            {
                var value = new ValueSimple<TreeSupportHybridNormalInfillType>((TreeSupportHybridNormalInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<TreeInterfaceSupportInfillType>))
            {
                var value = new ValueSimple<TreeInterfaceSupportInfillType>((TreeInterfaceSupportInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<ClassicInterfaceSupportInfillType>))
            {
                var value = new ValueSimple<ClassicInterfaceSupportInfillType>((ClassicInterfaceSupportInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<TreeSupportStyle>))
            {
                var value = new ValueSimple<TreeSupportStyle>((TreeSupportStyle)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<TreeSupportGenerationMode>))
            {
                var value = new ValueSimple<TreeSupportGenerationMode>((TreeSupportGenerationMode)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<ClassicSupportGenerationMode>))
            {
                var value = new ValueSimple<ClassicSupportGenerationMode>((ClassicSupportGenerationMode)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<SolidInfillType>))
            {
                var value = new ValueSimple<SolidInfillType>((SolidInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else if (property.PropertyType == typeof(ValueSimple<MicroInfillType>))
            {
                var value = new ValueSimple<MicroInfillType>((MicroInfillType)valueObject, nullableValue);

                property.SetValue(entity, value);
            }
            else
            {
                // Any property type not listed above ends here with a message-less Exception, so
                // each new setting type needs its own branch.
                throw new Exception();
            }
        }

        /// <summary>
        /// Returns value unchanged when minValue &lt;= value &lt;= maxValue, otherwise
        /// defaultValue. Example: value 15, min 0, max 10, default 5 yields 5, while value 10
        /// yields 10 because both bounds are inclusive. minValue and maxValue must be boxed as the
        /// same type as value, or the unboxing throws. A value that is neither int nor double, such
        /// as a long, throws a plain Exception.
        /// </summary>
        public static object CheckValue(object value, object minValue, object maxValue, object defaultValue)
        {
            if (value is int)
            {
                var valorInt = (int)value;

                if (valorInt < (int)minValue || valorInt > (int)maxValue)
                {
                    return defaultValue;
                }
                else
                {
                    return value;
                }
            }
            else if (value is double)
            {
                var valueDouble = (double)value;

                if (valueDouble < (double)minValue || valueDouble > (double)maxValue)
                {
                    return defaultValue;
                }
                else
                {
                    return value;
                }
            }
            else
            {
                throw new Exception();
            }
        }
    }
}
