using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Special path that is hardcoded to CanReverse = false.
    /// </summary>
    public class ExtrusionPathOriented : ExtrusionPath
    {
        /// <summary>
        /// The base constructor may set its own reverse flag, so _canReverse is set to false again
        /// afterwards.
        /// </summary>
        public ExtrusionPathOriented(ExtrusionRole role, double mm3PerMm, float width, float height,
           int layerIndex, int macroLayerIndex, long absoluteHeight) :
           base(role, mm3PerMm, width, height, layerIndex, macroLayerIndex, absoluteHeight)
        {
            _canReverse = false;
        }

        /// <summary>
        /// This always returns false, whatever _canReverse holds, so the path keeps its direction.
        /// </summary>
        public override bool CanReverse
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The clone is built with the role held in _role, and the constructor sets its reverse
        /// flag to false.
        /// </summary>
        public override ExtrusionEntity Clone()
        {
            var cloned = new ExtrusionPathOriented(
                _role,
                Mm3PerMm, Width, Height, LayerIndex, MacroLayerIndex, AbsoluteHeight
                );
            // The clone gets its own list, so adding or removing points does not change the
            // source; the points are copied as they stand.
            cloned.Geometry = new List<ScaledPoint>(Geometry); // Create a new list with the same items

            // EndFlow is copied as well, so a clone keeps the source's end flow.
            cloned.StartGap = StartGap;
            cloned.EndGap = EndGap;
            cloned.StartFlow = StartFlow;
            cloned.EndFlow = EndFlow;

            cloned._noExtrusion = this._noExtrusion;
            cloned._customizeFlag = this._customizeFlag;
            cloned._coolingNode = _coolingNode;

            // These values were already passed to the constructor; setting them again keeps the
            // clone equal to the source even if the constructor changes them.
            cloned.LayerIndex = this.LayerIndex;
            cloned.MacroLayerIndex = this.MacroLayerIndex;
            cloned.AbsoluteHeight = this.AbsoluteHeight;

            return cloned;
        }
    }
}
