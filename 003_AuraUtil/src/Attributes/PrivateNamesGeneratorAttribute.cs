namespace Aura.Util.Attributes;

/// <summary>
/// Marks a class's nested PrivateNames class, naming the class whose private member names it
/// holds.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class PrivateNamesGeneratorAttribute : Attribute
{
    public string ClassName { get; }

    public PrivateNamesGeneratorAttribute(string className)
    {
        ClassName = className;
    }
}
