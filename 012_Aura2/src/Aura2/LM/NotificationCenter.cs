using System;
using Aura2.LM.Enums;

namespace Aura2.LM
{
    /// <summary>
    /// Shared point where licence changes are announced to the rest of the engine.
    /// </summary>
    public sealed class NotificationCenter
    {
        public static NotificationCenter Instance { get; } = new NotificationCenter();

        /// <summary>
        /// Raised with the new edition whenever the licence manager sets one.
        /// </summary>
        public EventHandler<Edition>? EditionChange { get; set; }
    }
}
