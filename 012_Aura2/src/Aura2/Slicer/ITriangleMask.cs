using Aura2.SettingsDB.Settings;

namespace Aura2.Slicer
{
    /// <summary>
    /// A mask volume applied to parts (written from TriangleMask and the slicer's uses).
    /// </summary>
    public interface ITriangleMask : ITriangleEntity
    {
        int Priority { get; set; }
        MaskRule MaskRule { get; set; }
        LayupRule LayeringRefferenceRule { get; set; }

        /// <summary>
        /// Lowest Z of the mask's volume; masks are sliced from the lowest up.
        /// </summary>
        long MinZ => BoxMin.Z;
    }
}
