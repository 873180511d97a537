/*
 * Lists three tessellation levels, whose values match the accuracy codes 0, 1 and 2.
 */
namespace Eyeshot.Utils.Entities;

internal enum StpTessellationAccuracy
{
    Low = 0, 
    Medium = 1, 
    High = 2
}
