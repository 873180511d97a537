namespace Aura2.Settings
{
    /// <summary>
    /// Unlocks setting field for all users
    /// </summary>
    public class AllAttribute : System.Attribute
    {
        /// <summary>
        /// Marker attribute with no data; its meaning comes from whatever reads it by reflection.
        /// </summary>
        public AllAttribute()
        {
        }
    }
}
