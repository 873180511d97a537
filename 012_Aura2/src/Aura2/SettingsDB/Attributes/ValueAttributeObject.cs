/*
 * Abstract base for property attributes carrying a single untyped object, exposed as Value.
 */
namespace Aura2.SettingsDB.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public abstract class ValueAttributeObject : Attribute
{
    public ValueAttributeObject(object value)
    {
        Value = value;
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public object Value { get; set; }
}
