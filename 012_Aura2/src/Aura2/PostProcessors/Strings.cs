namespace Aura2.PostProcessors
{
    /// <summary>
    /// Keys that custom layer commands may hold; a key's text is its name.
    /// </summary>
    internal static class Strings
    {
        internal static class Keys
        {
            /// <summary>
            /// A custom layer command line starting with this key is a format string whose {0}
            /// receives the remaining print time.
            /// </summary>
            public const string TotalTime = nameof(TotalTime);
        }
    }
}
