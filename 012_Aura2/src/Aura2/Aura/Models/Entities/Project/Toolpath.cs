/*
 * Describes a toolpath as an Id, a list of steps and a MaxLineShift value. Each step is a mutable
 * 3D point tagged with layer, line and line-type integers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Aura2.Aura.Models.Entities.Project
{
    public class ToolpathStep
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public int LayerIndex { get; set; }
        public int LineIndex { get; set; }
        public int LineType { get; set; }

        public ToolpathStep(double x, double y, double z, int layerIndex, int lineIndex, int lineType)
        {
            X = x;
            Y = y;
            Z = z;
            LayerIndex = layerIndex;
            LineIndex = lineIndex;
            LineType = lineType;
        }
    }

    /// <summary>
    /// Record equality compares Steps by list reference, not by the steps it contains.
    /// </summary>
    public record Toolpath(System.Guid Id, List<ToolpathStep> Steps, double MaxLineShift);
}
