namespace Aura2.Settings
{
    /// <summary>
    /// Unlocks setting field for advanced users
    /// </summary>
    public class AdvancedAttribute : System.Attribute
    {
        /// <summary>
        /// Marker attribute with no data; its meaning comes from whatever reads it by reflection.
        /// </summary>
        public AdvancedAttribute()
        {
        }
    }
}
