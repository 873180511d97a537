/*
 * Declares attribute classes that attach metadata to code elements. FlagAttribute, NameAttribute
 * and ParameterFlagAttribute carry no data, while the others keep their constructor arguments in
 * properties with private setters, readable but never changed after construction. The overloaded
 * constructors of UsageAttribute and TypeUsageAttribute forward to one full constructor and fill
 * any omitted argument with UsageTarget.Default or UsageOption.Default. The attributes annotate
 * one another: string parameters and properties are marked with NameAttribute, and
 * TypeUsageAttribute's properties with UsageAttribute.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.GenericParameter)]
internal sealed class FlagAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.GenericParameter)]
internal sealed class NameAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Delegate)]
internal sealed class BindingNameAttribute : Attribute
{
    /// <summary>
    /// The name is stored in LookupName unchanged, with no check for null or empty.
    /// </summary>
    public BindingNameAttribute([Name] string name)
    {
        LookupName = name;
    }

    [Name]
    public string LookupName { get; private set; }
}

[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ParameterFlagAttribute : Attribute { }

/// <summary>
/// AllowMultiple = true lets one method carry several MethodTagAttribute instances, each with its
/// own Label.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
internal sealed class MethodTagAttribute : Attribute
{
    public MethodTagAttribute([Name] string formatParameterName) : this(formatParameterName, false)
    {
    }

    public MethodTagAttribute([Name] string formatParameterName, bool supportLayoutRenderers)
    {
        Label = formatParameterName;
        // The one-argument constructor passes false here, so IsEnabled is false unless true is
        // given explicitly.
        IsEnabled = supportLayoutRenderers;
    }

    [Name]
    public string Label { get; private set; }

    public bool IsEnabled { get; private set; }
}

/// <summary>
/// AttributeTargets.All lets this attribute go on any element, which TypeUsageAttribute relies on
/// to mark its own properties.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
internal sealed class UsageAttribute : Attribute
{
    public UsageAttribute() : this(UsageTarget.Default, UsageOption.Default)
    {
    }

    public UsageAttribute(UsageTarget target) : this(target, UsageOption.Default)
    {
    }

    public UsageAttribute(UsageOption option) : this(UsageTarget.Default, option)
    {
    }

    /// <summary>
    /// Every overload ends here; a bare [Usage] stores UsageTarget.Default and UsageOption.Default.
    /// </summary>
    public UsageAttribute(UsageTarget target, UsageOption option)
    {
        UsageTarget = target;
        UsageOption = option;
    }

    public UsageTarget UsageTarget { get; private set; }

    public UsageOption UsageOption { get; private set; }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Parameter | AttributeTargets.GenericParameter)]
internal sealed class TypeUsageAttribute : Attribute
{
    public TypeUsageAttribute() : this(UsageTarget.Default, UsageOption.Default)
    {
    }

    public TypeUsageAttribute(UsageTarget target) : this(target, UsageOption.Default)
    {
    }

    public TypeUsageAttribute(UsageOption option) : this(UsageTarget.Default, option)
    {
    }

    /// <summary>
    /// This matches UsageAttribute's chain, but the values are stored as ValueTarget and
    /// ValueOption.
    /// </summary>
    public TypeUsageAttribute(UsageTarget target, UsageOption option)
    {
        ValueTarget = target;
        ValueOption = option;
    }

    [Usage]
    public UsageTarget ValueTarget { get; private set; }

    [Usage]
    public UsageOption ValueOption { get; private set; }
}
