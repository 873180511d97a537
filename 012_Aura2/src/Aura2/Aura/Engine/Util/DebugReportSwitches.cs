namespace Aura2.Aura.Engine.Util;

/// <summary>
/// Compile-time switches for report-only diagnostics. Normal processing must not
/// depend on these switches; enabling them may only change log and SVG artifacts.
/// </summary>
public static class DebugReportSwitches
{
    /// <summary>
    /// Set this release-site guard to true only for investigation builds that
    /// intentionally include diagnostic SVG and heavyweight instrumentation.
    /// </summary>
    public const bool DiagnosticsCompiledIn = false;

    /// <summary>Gap-fill diagnostic configuration.</summary>
    public static class GapInfill
    {
        /// <summary>
        /// Keep compact gap summaries in the existing report log. This is disabled
        /// during peak layer processing and may be enabled only by an engineer for a
        /// diagnostic investigation.
        /// </summary>
        public static bool LogEnabled = false;
        /// <summary>
        /// The SVG output is limited to the layers from SvgFirstLayer to SvgLastLayer; the defaults
        /// cover 0 to 100.
        /// </summary>
        public static bool SvgEnabled = false;
        public static int SvgFirstLayer = 0;
        public static int SvgLastLayer = 100;
    }

    /// <summary>Joint-adaptive wall topology report configuration.</summary>
    public static class JointAdaptiveWall
    {
        public static bool LogEnabled = false;
        public static bool TopologySvgEnabled = false;
        /// <summary>
        /// This starts empty, so the layer filter has no indexes until a caller sets some.
        /// </summary>
        public static int[] DiagnosticLayers = [];
    }

    /// <summary>Ordinary walls diagnostic configuration (Classic and Joint-adaptive).</summary>
    public static class ClassicWall
    {
        /// <summary>0-based final layer indexes to diagnose; empty currently means every layer.</summary>
        public static int[] DiagnosticLayers = [];
        /// <summary>
        /// A null array disables every layer, while an empty array enables every layer; only a
        /// non-empty array restricts the check to the indexes it lists.
        /// </summary>
        public static bool IsDiagnosticLayer(int layerIndex) =>
            DiagnosticLayers is not null &&
            (DiagnosticLayers.Length == 0 || Array.IndexOf(DiagnosticLayers, layerIndex) >= 0);
    }

    /// <summary>Insetwall-specific report switches.</summary>
    public static class InsetWall
    {
        public static bool SeamSvgEnabled = false;
        public static bool PathCoverageSvgEnabled = false;
        /// <summary>Compatibility range for the prior insetwall SVG controls.</summary>
        public static int SvgFirstLayer = 100;
        public static int SvgLastLayer = 100;
    }

    /// <summary>Coast diagnostics configuration.</summary>
    public static class Coast
    {
        public static bool LogEnabled = false;
    }

    /// <summary>Configuration/settings report configuration.</summary>
    public static class ConfigReporter
    {
        public static bool Enabled = false;
    }

    /// <summary>Fiber perimeter diagnostics configuration.</summary>
    public static class FiberPerimeter
    {
        public static bool SvgEnabled = false;
        public static bool DegenerateSeamVectorSvgEnabled = false;
    }

    /// <summary>Legacy geometry diagnostic configuration.</summary>
    public static class LegacyGeometry
    {
        public static bool SvgEnabled = false;
    }

    /// <summary>Performance instrumentation configuration.</summary>
    public static class Performance
    {
        public static bool LogEnabled = false;
    }

    /// <summary>Rectilinear model failure diagnostics.</summary>
    public static class ReferenceRectilinear
    {
        /// <summary>
        /// Like the other switches here, this is a mutable static field and is shared across
        /// threads with no synchronization.
        /// </summary>
        public static bool FailureDiagnosticsEnabled = false;
    }

    /// <summary>Thin-wall/extrusion-width diagnostics configuration.</summary>
    public static class ThinLine
    {
        public static bool LogEnabled = false;
    }

    /// <summary>Top/bottom surface partition diagnostics configuration.</summary>
    public static class TopBottomSurfacePartition
    {
        public static bool DiagnosticsEnabled = false;
        public static bool RawAreasSvgEnabled = false;
        /// <summary>
        /// These layer lists start empty and are used together with the matching enable flag.
        /// </summary>
        public static int[] RawAreasSvgLayers = [];
        public static bool FinalAreasSvgEnabled = false;
        public static int[] FinalAreasSvgLayers = [];
    }

    /// <summary>Tree-support diagnostics configuration.</summary>
    public static class TreeSupport
    {
        public static bool LogEnabled = false;
        public static bool SvgEnabled = false;
    }
}
