/*
 * A named triangle mesh used as a mask, carrying a priority, a mask rule and a layup rule as plain
 * settable properties. SetMaskLayers applies masks in ascending Priority order.
 */
using Aura2.SettingsDB.Settings;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Slicer
{
    [ExcludeFromCodeCoverage]
    public class TriangleMask : TriangleEntity, ITriangleMask
    {
        private int _priority;
        private MaskRule _maskRule;

        public int Priority
        {
            get => _priority;
            set => _priority = value;
        }

        public MaskRule MaskRule
        {
            get => _maskRule;
            set => _maskRule = value;
        }

        public LayupRule LayeringRefferenceRule { get; set; }

        public TriangleMask(string name) : base(name)
        {
        }
    }
}
