/*
 * Property attribute holding one string, kept in the base class's Value.
 */
namespace Aura2.SettingsDB.Attributes;

public class DataNameOverAttribute : ValueAttributeString
{
    public DataNameOverAttribute(string value) : base(value)
    {
        
    }
}
