using System;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Flags representing different roles a closed extrusion loop can have.
    /// </summary>
    [Flags]
    public enum ExtrusionLoopRole
    {
        /// <summary>
        /// Default loop role when the extrusion loop is a general loop.
        /// </summary>
        Default = 1,
        
        /// <summary>
        /// Loop role indicating this is the internal perimeter next to the contour.
        /// </summary>
        ContourInternalPerimeter = 2,

        /// <summary>
        /// Loop role indicating that this loop belongs to the skirt.
        /// </summary>
        Skirt = 4,

        /// <summary>
        /// Loop role indicating that this is the perimeter around a hole within the model.
        /// </summary>
        PerimeterHole = 8,

        /// <summary>
        /// Loop role indicating that this is the second perimeter of a model island.
        /// </summary>
        SecondPerimeter = 16
    }
}
