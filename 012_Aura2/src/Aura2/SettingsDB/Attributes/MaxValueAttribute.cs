/*
 * Property attribute holding an upper bound object in the base Value.
 */
namespace Aura2.SettingsDB.Attributes;

public class MaxValueAttribute : ValueAttributeObject
{
    public MaxValueAttribute(object maxValue) : base(maxValue)
    {
        
    }
}
