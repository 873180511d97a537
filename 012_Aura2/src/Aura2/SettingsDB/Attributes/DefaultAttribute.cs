/*
 * Property attribute holding a default value; Default and DefaultObject both return Value.
 */
namespace Aura2.SettingsDB.Attributes;

public class DefaultAttribute : ValueAttributeObject
{
    public DefaultAttribute(object defValue) : base(defValue)
    {
        
    }

    public object Default => Value;

    public object DefaultObject() => Value;
}
