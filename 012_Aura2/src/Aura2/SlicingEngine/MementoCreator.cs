using System;
using Aura2.SettingsDB.Models;

namespace Aura2.SlicingEngine
{
    /// <summary>
    /// What a generation keeps of the settings it ran with: the session set, as it stood when the
    /// generation started.
    /// </summary>
    public sealed class RawMementoBundle
    {
        public SessionSet SessionSet { get; }

        public DateTime CreatedAt { get; }

        public RawMementoBundle(SessionSet sessionSet, DateTime createdAt)
        {
            SessionSet = sessionSet;
            CreatedAt = createdAt;
        }
    }

    /// <summary>
    /// Makes the memento bundle of a session set; a failure comes back in the result instead of
    /// being thrown, as SlicingEngine reports it.
    /// </summary>
    public static class MementoCreator
    {
        public static (RawMementoBundle Model, Exception Exception) CreateBundle(SessionSet sessionSet)
        {
            try
            {
                ArgumentNullException.ThrowIfNull(sessionSet);
                return (new RawMementoBundle(sessionSet, DateTime.UtcNow), null);
            }
            catch (Exception exception)
            {
                return (null, exception);
            }
        }
    }
}
