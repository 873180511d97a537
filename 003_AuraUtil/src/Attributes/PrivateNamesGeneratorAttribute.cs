namespace Aura.Util.Attributes;

/// <summary>
/// Marks a partial PrivateNames class that holds the names of the private members of the named class.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class PrivateNamesGeneratorAttribute : Attribute
{
    public string ClassName { get; }

    public PrivateNamesGeneratorAttribute(string className)
    {
        ClassName = className;
    }
}
