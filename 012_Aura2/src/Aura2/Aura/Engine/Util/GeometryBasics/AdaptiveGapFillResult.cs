using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Complete result returned by the adaptive gap-fill stage. Gap paths and
    /// remaining residual areas are both part of the handoff because residual
    /// material still needs at least one deterministic filler component.
    /// </summary>
    public sealed class AdaptiveGapFillResult
    {
        /// <summary>
        /// Backing fields stay null until a diagnostic list is first read or set, so results that
        /// never touch diagnostics allocate none of these lists.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<Segment>> _diagnosticRawMedialAxisPaths;
        private System.Collections.Generic.List<System.Collections.Generic.List<Segment>> _diagnosticRejectedMedialAxisPaths;
        private System.Collections.Generic.List<System.Collections.Generic.List<Segment>> _diagnosticLengthRejectedPaths;
        private System.Collections.Generic.List<System.Collections.Generic.List<Segment>> _diagnosticRawConnectorPaths;
        /// <summary>
        /// Area lists nest three deep: one entry per area, each area a list of rings, each ring a
        /// list of points.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>> _diagnosticMorphologyOpenedAreas;
        private System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>> _diagnosticMorphologyWideAreas;
        private System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>> _diagnosticMorphologyRejectedAreas;

        /// <summary>
        /// Adaptive-width filler components generated from skeleton medial axes.
        /// More than one component can be returned when flow/neighbour rejection
        /// removes a bridge, reset overlap removal splits a trajectory, or a
        /// residual area remains before concentric fill.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<Segment>>
            GapPaths
        { get; init; } = new();

        /// <summary>
        /// Areas that still had no adaptive path after routing. The caller must
        /// preserve these as residuals for concentric, hole, or order-aware fill.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>>
            RemainingAreas
        { get; init; } = new();

        /// <summary>
        /// Source gaps covered by adaptive filler geometry. These are the
        /// original solver areas, not extruded or contact-buffered artefacts;
        /// anything not listed here remains a residual for perimeter holes and
        /// other configured fill patterns.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>>
            CoveredAreas
        { get; init; } = new();

        /// <summary>
        /// Exact physically covered source-gap areas. This excludes adaptive
        /// needle-width tolerance dilation and therefore must be used by
        /// downstream heuristics that ask whether a source region is physically
        /// filled. Planner progress still uses <see cref="CoveredAreas" />.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>>
            PhysicalCoveredAreas
        { get; init; } = new();

        /// <summary>
        /// Source gaps rejected by flow or width constrains. Perimeter hole
        /// analysis consumes these as explicit unfilled input rather than
        /// relying on a later set subtraction to reveal the same remainder.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>>
            UnfilledAreas
        { get; init; } = new();

        /// <summary>
        /// Raw 0.1 mm medial axes before ShortPathLength/centerline shaping.
        /// These are diagnostic normalized paths, displayed in set 6 as the
        /// unfiltered skeleton handoff into adaptive routing.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<Segment>>
            DiagnosticRawMedialAxisPaths
        {
            // The getter creates an empty list on first read and stores it, so callers never see
            // null and later reads return the same instance that earlier additions went into.
            get => _diagnosticRawMedialAxisPaths ??= new();
            // An initializer may assign null; that is kept as is and replaced by a fresh empty
            // list on the next read, so an explicit null never reaches callers.
            init => _diagnosticRawMedialAxisPaths = value;
        }

        /// <summary>
        /// Raw medial axes rejected before ShortPathLength. This splits skeleton
        /// noise, radial artifacts, and flow/neighbor rejections for diagnostics.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<Segment>>
            DiagnosticRejectedMedialAxisPaths
        {
            // Same lazy rule as the raw medial axes: never null on read, created once, then shared
            // by every later read.
            get => _diagnosticRejectedMedialAxisPaths ??= new();
            // Values given here are stored by reference, so changes made through the property also
            // show up in the list the caller passed in.
            init => _diagnosticRejectedMedialAxisPaths = value;
        }

        /// <summary>
        /// Medial axes kept by width/thinness admission but removed by
        /// ShortPathLength or centerline-length admission. This explains why
        /// visible black skeleton span does not reach adaptive routing when the
        /// component is selected or locally thin.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<Segment>>
            DiagnosticLengthRejectedPaths
        {
            // Reading this property creates and keeps the list, so a read alone is enough to make
            // it non-null; code that tests for presence should check Count rather than null.
            get => _diagnosticLengthRejectedPaths ??= new();
            init => _diagnosticLengthRejectedPaths = value;
        }

        /// <summary>
        /// Raw long-axis connector topology replayed onto the original medial
        /// axes before normal admission. This preserves full skeleton coverage
        /// and exposes connectors even when surrounding residual material cannot
        /// normally pass ShortPath, Flow, width reserve, or conservative support.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<Segment>>
            DiagnosticRawConnectorPaths
        {
            // Connector diagnostics follow the same lazy pattern; because the list exists after
            // any read, an empty list means no connectors were recorded, not that diagnostics were
            // off.
            get => _diagnosticRawConnectorPaths ??= new();
            init => _diagnosticRawConnectorPaths = value;
        }

        /// <summary>
        /// Residual areas left by an explicit bounded opening morphology filter.
        /// Non-empty values mean probes were derived by interior erosion and
        /// reconstructed by reachable bounded dilation before medial extraction.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>>
            DiagnosticMorphologyOpenedAreas
        {
            // The empty list here is allocated on first read only; the non-diagnostic properties
            // above are allocated eagerly by their initializers instead.
            get => _diagnosticMorphologyOpenedAreas ??= new();
            init => _diagnosticMorphologyOpenedAreas = value;
        }

        /// <summary>
        /// Requested radial probe domains that were reconstructed but did not
        /// admit the extra topology. These are normally rejected as spikes.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>>
            DiagnosticMorphologyWideAreas
        {
            // Same create-on-read rule; an initializer can override it with a list built
            // elsewhere, which the result then shares.
            get => _diagnosticMorphologyWideAreas ??= new();
            init => _diagnosticMorphologyWideAreas = value;
        }

        /// <summary>
        /// Output polygons produced only by the explicit bounded morphology
        /// filter. They are admitted through the same topology gates as ordinary
        /// medial axes and therefore remain absent unless accepted by the solver.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<ScaledPoint>>>
            DiagnosticMorphologyRejectedAreas
        {
            // Last lazy diagnostic list; like the others it is never null when read and is built
            // on demand, at most once unless reset through init.
            get => _diagnosticMorphologyRejectedAreas ??= new();
            init => _diagnosticMorphologyRejectedAreas = value;
        }
    }
}
