/*
 * Marker attribute with no data, so only its presence carries meaning.
 */
namespace Aura2.SettingsDB.Attributes;

public class CantBeFilledFromAttribute : Attribute
{
}
