/*
 * Attribute classes that carry only metadata: none has logic beyond storing its constructor
 * arguments in read-only properties, so any effect comes from tools or code that read them by
 * reflection. Each AttributeUsage list limits where an annotation may be placed. The constructors
 * that take no arguments leave the attribute with no state. Where a second constructor exists, it
 * either chains to another constructor with a default value or fills the properties directly.
 */
using System;

namespace Aura2.SettingsDB.Properties
{
    /// <summary>
    /// Marks a target whose value may be null; it holds no state, and the usage list allows
    /// classes, events, interfaces, generic parameters and delegates as well as members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Method |
                    AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Event |
                    AttributeTargets.Interface | AttributeTargets.GenericParameter | AttributeTargets.Delegate)]
    public sealed class CanBeNullAttribute : Attribute
    {
        public CanBeNullAttribute()
        {
        }
    }

    /// <summary>
    /// Counterpart to CanBeNull with the same usage list; nothing here checks or enforces non-null
    /// values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Method |
                    AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Event |
                    AttributeTargets.Interface | AttributeTargets.GenericParameter | AttributeTargets.Delegate)]
    public sealed class NotNullAttribute : Attribute
    {
        public NotNullAttribute()
        {
        }
    }

    /// <summary>
    /// Has no state, and its usage list is narrower than NotNull's: it cannot be put on classes,
    /// events, interfaces or generic parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class ItemNotNullAttribute : Attribute
    {
        public ItemNotNullAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class ItemCanBeNullAttribute : Attribute
    {
        public ItemCanBeNullAttribute()
        {
        }
    }

    /// <summary>
    /// May also be placed on constructors. The name it stores is taken as given and is never
    /// checked against the real parameters of the annotated member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property |
                    AttributeTargets.Delegate | AttributeTargets.Constructor)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        public StringFormatMethodAttribute([NotNull] string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// The [NotNull] here is itself only a marker, so a null passed to the constructor is
        /// stored unchanged.
        /// </summary>
        [NotNull]
        public string FormatParameterName { get; }
    }

    /// <summary>
    /// AllowMultiple lets several provider names be stacked on one target, each kept in its own
    /// attribute instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field,
        AllowMultiple = true)]
    public sealed class ValueProviderAttribute : Attribute
    {
        public ValueProviderAttribute([NotNull] string name)
        {
            Name = name;
        }

        [NotNull]
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field |
                    AttributeTargets.Method | AttributeTargets.Delegate,
        AllowMultiple = true)]
    public sealed class ValueRangeAttribute : Attribute
    {
        /// <summary>
        /// From and To are typed object, so they hold a boxed long or a boxed ulong depending on
        /// the constructor used, and readers must test the runtime type. For example, ValueRange(0,
        /// 10) binds to the long overload, because C# prefers signed targets, and stores boxed
        /// longs.
        /// </summary>
        public object From { get; }
        public object To { get; }

        public ValueRangeAttribute(long from, long to)
        {
            this.From = from;
            this.To = to;
        }

        public ValueRangeAttribute(ulong from, ulong to)
        {
            this.From = from;
            this.To = to;
        }

        /// <summary>
        /// A single value sets both bounds, so ValueRange(5) describes the range 5 to 5.
        /// </summary>
        public ValueRangeAttribute(long value)
        {
            this.From = this.To = value;
        }

        public ValueRangeAttribute(ulong value)
        {
            this.From = this.To = value;
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field |
                    AttributeTargets.Method | AttributeTargets.Delegate)]
    public sealed class NonNegativeValueAttribute : Attribute
    {
        public NonNegativeValueAttribute()
        {
        }
    }

    /// <summary>
    /// Only parameters may carry this marker.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
        public InvokerParameterNameAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        /// <summary>
        /// Leaves ParameterName null, which is why that property is marked [CanBeNull].
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        public NotifyPropertyChangedInvocatorAttribute([NotNull] string parameterName)
        {
            ParameterName = parameterName;
        }

        [CanBeNull] public string ParameterName { get; }
    }

    /// <summary>
    /// AllowMultiple lets one method carry several contract strings; the text is stored as given
    /// and never parsed here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContractAnnotationAttribute : Attribute
    {
        /// <summary>
        /// Chains to the two-argument constructor with forceFullStates set to false.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract)
            : this(contract, false)
        {
        }

        public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
        {
            this.Contract = contract;
            this.ForceFullStates = forceFullStates;
        }

        [NotNull]
        public string Contract { get; }

        public bool ForceFullStates { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// Chains with true, so a bare [LocalizationRequired] means Required is true.
        /// </summary>
        public LocalizationRequiredAttribute()
            : this(true)
        {
        }

        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; }
    }

    /// <summary>
    /// Has no constructor or properties; its presence on a class, interface or struct is the whole
    /// signal.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
    }

    /// <summary>
    /// Annotates itself with typeof(Attribute), which works because attribute classes can be used
    /// inside their own declaration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }

        [NotNull]
        public Type BaseType { get; }
    }
}
