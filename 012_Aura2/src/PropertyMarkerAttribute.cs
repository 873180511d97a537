/*
 * Defines an attribute that can only be applied to properties and holds no data.
 */
using System;

[AttributeUsage(AttributeTargets.Property)]
internal sealed class PropertyMarkerAttribute : Attribute
{
    public PropertyMarkerAttribute()
    {
    }
}
