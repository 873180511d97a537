/*
 * Pairs a mesh with a mask rule and an integer priority so one masked region can be carried as a
 * unit; the properties only store and return their fields, with no validation or ordering applied
 * here.
 */
using Aura2.SettingsDB.Settings;
using Aura2.Slicer;

namespace Aura2.SlicingEngine
{
    public class MaskPart
    {
        private Aura2.Slicer.Mesh mesh;

        /// <summary>
        /// No range is enforced, so any int, negative values included, is kept as given.
        /// </summary>
        private int priority;

        private Aura2.SettingsDB.Settings.MaskRule maskRule;

        public Aura2.Slicer.Mesh Mesh
        {
            get
            {
                return mesh;
            }
            set
            {
                mesh = value;
            }
        }

        public int Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }

        public Aura2.SettingsDB.Settings.MaskRule MaskRule
        {
            get
            {
                return maskRule;
            }
            set
            {
                maskRule = value;
            }
        }
    }
}
