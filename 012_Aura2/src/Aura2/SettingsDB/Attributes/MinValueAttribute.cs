/*
 * Property attribute holding a lower bound object in the base Value.
 */
namespace Aura2.SettingsDB.Attributes;

public class MinValueAttribute : ValueAttributeObject
{
    public MinValueAttribute(object minValue) : base(minValue)
    {
        
    }
}
