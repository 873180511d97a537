using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Settings.Memento;
/// <summary>
/// Custom attribute for properties to update property corresponding to <see cref="ExtruderPFMemento" /> data. 
/// Update all memento properties may be clumsy, because dictionary data is obsolete, indexes may have changed, etc. 
/// This attribute will update specified property according new matching data.<br/>
/// 
/// Example: <i>[DataNamesAttribute("additionallength_f", "fiber_clipping_len")]</i> - will update specified property with data from both <i>"additionallength_f"</i> (deprecated) and <i>"fiber_clipping_len"</i> (actual).
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class DataNamesAttribute : Attribute
{
    /// <summary>
    /// Backing list shared with ValueNames, so assigning either one replaces the same list.
    /// </summary>
    protected List<string> _valueNames { get; set; }

    /// <summary>
    /// List of <see cref="ExtruderPFMemento" /> property names, corresponding to a property with this attribute. Those properties will be updated from all specified properties of <see cref="ExtruderPFMemento" />
    /// </summary>
    public List<string> ValueNames { get => _valueNames; set => _valueNames = value; }

    /// <summary>
    /// Custom attribute for properties to update property corresponding to <see cref="ExtruderPFMemento" /> data.
    /// Update all memento properties may be clumsy, because dictionary data is obsolete, indexes may have changed, etc.
    /// This attribute will update specified property according new matching data.
    /// </summary>
    public DataNamesAttribute() => ValueNames = new List<string>();

    /// <summary>
    /// Custom attribute for properties to update property corresponding to <see cref="ExtruderPFMemento" /> data.
    /// Update all memento properties may be clumsy, because dictionary data is obsolete, indexes may have changed, etc.
    /// This attribute will update specified property according new matching data.
    /// 
    /// Example: <i>[DataNames("index", "ExtruderIndex")]</i> will update specified property from both <i>"index" and "ExtruderIndex"</i> property of <see cref="ExtruderPFMemento" />. 
    /// </summary>
    /// <param name="valueNames">List of <see cref="ExtruderPFMemento" /> property names, corresponding to a property with this attribute. Those properties will be updated from all specified properties of <see cref="ExtruderPFMemento" /></param>
    public DataNamesAttribute(params string[] valueNames) => ValueNames = valueNames.ToList();
}
