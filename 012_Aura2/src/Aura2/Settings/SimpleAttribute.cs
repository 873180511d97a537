namespace Aura2.Settings
{
    /// <summary>
    /// Locks setting field for advanced users
    /// </summary>
    public class SimpleAttribute : System.Attribute
    {
        /// <summary>
        /// Marker attribute with no data; its meaning comes from whatever reads it by reflection.
        /// </summary>
        public SimpleAttribute()
        {
        }
    }
}
