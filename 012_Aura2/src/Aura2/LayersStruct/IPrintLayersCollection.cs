using System.Collections.Generic;
using Aura2.LayersStruct.PrintLayer;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Represents a collection of print layers.
    /// </summary>
    public interface IPrintLayersCollection
    {
        /// <summary>
        /// Gets the list of print layers.
        /// </summary>
        public List<PrintLayerMacro> PrintLayersMacros { get; }

        /// <summary>
        /// Determines if the collection has reinforced insets.
        /// </summary>
        /// <returns>
        /// True if the collection contains reinforced insets; otherwise, false.
        /// </returns>
        bool HasReinforcedInsets();

        /// <summary>
        /// Determines if the collection has reinforced infills.
        /// </summary>
        /// <returns>
        /// True if the collection contains reinforced infills; otherwise, false.
        /// </returns>
        bool HasReinforcedInfills();
    }
}
