/*
 * Property attribute that stores one MaskType; MaskTypes returns the same value as a nullable, so
 * it is never null.
 */
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Attributes.Aura2.SettingsDB.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class MaskTypeAttribute : Attribute
{
    public MaskTypeAttribute(MaskType valueType)
    {
        ValueMaskType = valueType;
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public MaskType ValueMaskType { get; set; }

    public MaskType? MaskTypes => ValueMaskType;
}
