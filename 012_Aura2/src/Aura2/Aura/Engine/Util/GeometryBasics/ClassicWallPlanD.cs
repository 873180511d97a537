/*
 * Holds the whole wall plan for a region in double-precision geometry: the wall families, several
 * leftover and candidate area sets, offset diagnostics, and a few spacing and count values. It is
 * a plain container with init-only properties. Nothing in it computes or checks these values, so
 * keeping them consistent is up to the code that fills it.
 */
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public sealed class ClassicWallPlanD
    {
        /// <summary>
        /// Every collection field starts empty, so an initializer that omits one leaves an empty
        /// list or polygon set instead of null.
        /// </summary>
        private readonly List<ClassicWallFamilyPlanD> families = new List<ClassicWallFamilyPlanD>();
        private readonly ExPolygonsD gapCandidates = GeometryDModel.CreateEmptyPolygons();
        private readonly ExPolygonsD deferredFillResidual = GeometryDModel.CreateEmptyPolygons();
        private readonly ExPolygonsD residualAfterWalls = GeometryDModel.CreateEmptyPolygons();
        private readonly ExPolygonsD finalWallCenterArea = GeometryDModel.CreateEmptyPolygons();
        private readonly List<ClassicWallOffset2DiagnosticD> offset2Diagnostics =
            new List<ClassicWallOffset2DiagnosticD>();
        /// <summary>
        /// The UM values and the count are plain numbers that default to zero.
        /// </summary>
        private readonly long innermostWidthUM;
        private readonly long innermostSpacingUM;
        private readonly long externalSpacingUM;
        private readonly int generatedWallCount;

        /// <summary>
        /// Init replaces the list, but the getter hands out the live instance, so later code can
        /// still add families.
        /// </summary>
        public List<ClassicWallFamilyPlanD> Families
        {
            get { return families; }
            init { families = value; }
        }

        public ExPolygonsD GapCandidates
        {
            get { return gapCandidates; }
            init { gapCandidates = value; }
        }

        public ExPolygonsD DeferredFillResidual
        {
            get { return deferredFillResidual; }
            init { deferredFillResidual = value; }
        }

        public ExPolygonsD ResidualAfterWalls
        {
            get { return residualAfterWalls; }
            init { residualAfterWalls = value; }
        }

        public ExPolygonsD FinalWallCenterArea
        {
            get { return finalWallCenterArea; }
            init { finalWallCenterArea = value; }
        }

        public List<ClassicWallOffset2DiagnosticD> Offset2Diagnostics
        {
            get { return offset2Diagnostics; }
            init { offset2Diagnostics = value; }
        }

        public long InnermostWidthUM
        {
            get { return innermostWidthUM; }
            init { innermostWidthUM = value; }
        }

        public long InnermostSpacingUM
        {
            get { return innermostSpacingUM; }
            init { innermostSpacingUM = value; }
        }

        public long ExternalSpacingUM
        {
            get { return externalSpacingUM; }
            init { externalSpacingUM = value; }
        }

        /// <summary>
        /// Nothing here ties GeneratedWallCount to the number of paths inside Families; it holds
        /// whatever the builder sets.
        /// </summary>
        public int GeneratedWallCount
        {
            get { return generatedWallCount; }
            init { generatedWallCount = value; }
        }
    }
}
