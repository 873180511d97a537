/*
 * Abstract base for property attributes carrying one string, stored in a settable Value property.
 */
namespace Aura2.SettingsDB.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public abstract class ValueAttributeString : Attribute
{
    public ValueAttributeString(string value)
    {
        Value = value;
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public string Value { get; set; }

    /// <summary>
    /// Name and DataName both return Value and do not copy it.
    /// </summary>
    public string Name => Value;
    public string DataName => Value;
}
