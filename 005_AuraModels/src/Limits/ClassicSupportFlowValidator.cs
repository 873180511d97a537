using Aura2.Aura.Models.Enums;
using Aura2.Aura.Util.Extensions;
using System;

namespace Aura.Models.Limits
{
    /// <summary>
    /// Checks that the classic (normal) support line widths leave positive line spacing at the
    /// reference layer height, in the same way ProfileLimits checks them against an independent
    /// support layer height. A width of 0 means automatic width and is not checked.
    /// </summary>
    public static class ClassicSupportFlowValidator
    {
        public static void Validate(
            bool generateSupport, SupportType supportType, double referenceLayerHeight,
            double supportWidth, double interfaceWidth,
            bool generateTopInterface, int topInterfaceLayers,
            bool generateBottomInterface, int bottomInterfaceLayers)
        {
            if (!generateSupport || supportType != SupportType.NORMAL)
            {
                return;
            }

            if (!double.IsFinite(referenceLayerHeight) || referenceLayerHeight <= 0)
            {
                throw new ArgumentOutOfRangeException(
                    "MacroLayerHeight", referenceLayerHeight,
                    "Support layer height must be finite and positive.");
            }
            double heightUM = UnitConversion.MMToUM(referenceLayerHeight);

            ValidateWidth("SupportEWMM", supportWidth);

            // A bottom count of -1 means "match top"; a disabled interface has no layers.
            int topLayers = generateTopInterface ? topInterfaceLayers : 0;
            int bottomLayers = generateBottomInterface ? bottomInterfaceLayers : 0;
            if (bottomLayers == -1)
            {
                bottomLayers = topLayers;
            }
            if (topLayers > 0 || bottomLayers > 0)
            {
                ValidateWidth("SupportInterfaceEWMM", interfaceWidth);
            }

            // spacing = width − height × (1 − π/4), as for the independent support heights.
            void ValidateWidth(string name, double mm)
            {
                if (mm == 0)
                {
                    return;
                }
                if (!double.IsFinite(mm) || mm < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        name, mm,
                        "Support extrusion width must be finite and "
                        + "positive, or zero for automatic width.");
                }
                double extrusionUM = UnitConversion.MMToUM(mm);
                double spacing = extrusionUM - heightUM * (1.0 - Math.PI / 4.0);
                if (extrusionUM <= 0 || spacing <= 0)
                {
                    throw new ArgumentException(
                        $"{name} ({mm} mm) and MacroLayerHeight ({referenceLayerHeight} mm) "
                        + "produce non-positive support line spacing.",
                        name);
                }
            }
        }
    }
}
