/*
 * Records one two-stage offset step of a wall loop: the loop index, two offset distances held as
 * long UM values, and the area sets named for the input, the first stage and the output.
 * FromCompatibility copies the index and distances unchanged and converts each area set through
 * the matching WallGeometryDAdapter.ToExPolygons overload. No conversion back to the compatibility
 * form exists in this type.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public sealed class ClassicWallOffset2DiagnosticD
    {
        private readonly int loopIndex;
        private readonly long firstDistanceUM;
        private readonly long secondDistanceUM;
        /// <summary>
        /// The area fields default to empty polygon sets, so a diagnostic built without them reads
        /// as empty rather than null; the index and both distances default to zero.
        /// </summary>
        private readonly ExPolygonsD inputAreas = GeometryDModel.CreateEmptyPolygons();
        private readonly ExPolygonsD firstStageAreas = GeometryDModel.CreateEmptyPolygons();
        private readonly ExPolygonsD outputAreas = GeometryDModel.CreateEmptyPolygons();

        public int LoopIndex
        {
            get { return loopIndex; }
            init { loopIndex = value; }
        }

        public long FirstDistanceUM
        {
            get { return firstDistanceUM; }
            init { firstDistanceUM = value; }
        }

        public long SecondDistanceUM
        {
            get { return secondDistanceUM; }
            init { secondDistanceUM = value; }
        }

        public ExPolygonsD InputAreas
        {
            get { return inputAreas; }
            init { inputAreas = value; }
        }

        public ExPolygonsD FirstStageAreas
        {
            get { return firstStageAreas; }
            init { firstStageAreas = value; }
        }

        public ExPolygonsD OutputAreas
        {
            get { return outputAreas; }
            init { outputAreas = value; }
        }

        /// <summary>
        /// Each of the three area sets is converted on its own, so leaving one unset on the source
        /// affects only that property.
        /// </summary>
        internal static ClassicWallOffset2DiagnosticD FromCompatibility(ClassicWallOffset2Diagnostic diagnostic)
        {
            return new ClassicWallOffset2DiagnosticD
            {
                LoopIndex = diagnostic.LoopIndex,
                FirstDistanceUM = diagnostic.FirstDistanceUM,
                SecondDistanceUM = diagnostic.SecondDistanceUM,
                InputAreas = WallGeometryDAdapter.ToExPolygons(diagnostic.InputAreas),
                FirstStageAreas = WallGeometryDAdapter.ToExPolygons(diagnostic.FirstStageAreas),
                OutputAreas = WallGeometryDAdapter.ToExPolygons(diagnostic.OutputAreas),
            };
        }
    }
}
