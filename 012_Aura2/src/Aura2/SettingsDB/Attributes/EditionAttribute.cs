/*
 * Property attribute that stores one LM.Enums.Edition value, set through the constructor or the
 * public setter.
 */
namespace Aura2.SettingsDB.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class EditionAttribute : Attribute
{
    public EditionAttribute(LM.Enums.Edition valueEdition)
    {
        ValueEdition = valueEdition;
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public LM.Enums.Edition ValueEdition { get;  set; }

    /// <summary>
    /// Edition and Editions return the same value; neither can be null.
    /// </summary>
    public LM.Enums.Edition? Edition => ValueEdition;

    public LM.Enums.Edition? Editions => ValueEdition;
}
