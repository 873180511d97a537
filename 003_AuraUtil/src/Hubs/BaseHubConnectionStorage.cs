/*
 * Tracks live SignalR connections, each with an expiry time and the names of the groups it has
 * joined. Everything sits in one dictionary guarded by a single lock. The protected Timer fires
 * every second while enabled, and each tick aborts and removes every connection whose expiry has
 * passed. Add and Update set the expiry but keep the existing groups. The group methods only
 * change connections that are already stored, and AbortUser aborts all connections of one user.
 */
using System.Timers;
using Microsoft.AspNetCore.SignalR;
using Timer = System.Timers.Timer;

namespace Aura.Util.Hubs;

public abstract class BaseHubConnectionStorage
{
    protected readonly Timer Timer;

    /// <summary>
    /// Keyed by the caller context object; each value pairs the expiry with that connection's group
    /// names.
    /// </summary>
    private readonly Dictionary<HubCallerContext, (DateTimeOffset expires, HashSet<string> groups)>? _data = new();
    /// <summary>
    /// Monitor locks are re-entrant, which Abort relies on when TimerOnElapsed and AbortUser call
    /// it while already holding this lock.
    /// </summary>
    private readonly object _locker = new();

    protected BaseHubConnectionStorage()
    {
        Timer = new Timer { Interval = 1_000 };
        Timer.Elapsed += TimerOnElapsed;
    }

    private void TimerOnElapsed(object? sender, ElapsedEventArgs e)
    {
        lock (_locker)
        {
            // DateTime.UtcNow converts to a zero-offset DateTimeOffset. An expiry set to now plus
            // 30 seconds is therefore aborted on the first tick after 30 seconds. The list is
            // built before Abort because Abort removes entries from _data.
            var expiredContexts = _data!.Where(a => a.Value.expires < DateTime.UtcNow)
                .Select(a => a.Key)
                .ToList();
            Abort(expiredContexts);
        }
    }

    private void Abort(List<HubCallerContext> contexts)
    {
        // An empty list returns without taking the lock.
        if (!contexts.Any()) return;
        
        lock (_locker)
        {
            foreach (var context in contexts)
            {
                // The entry is removed here as well. A later Delete from OnDisconnectedAsync then
                // finds no key, and Dictionary.Remove simply returns false.
                context.Abort();
                _data!.Remove(context);
            }
        }
    }

    /// <summary>
    /// Add connection to storage
    /// </summary>
    /// <param name="context">Hub context</param>
    /// <param name="expires">Life period</param>
    public virtual void Add(HubCallerContext context, DateTimeOffset expires)
    {
        // Because this delegates to Update, adding a context that is already stored keeps its
        // groups and only replaces the expiry.
        Update(context, expires);
    }

    /// <summary>
    /// Remove connection from storage
    /// </summary>
    /// <param name="context">Hub context</param>
    public virtual void Delete(HubCallerContext context)
    {
        lock (_locker)
        {
            _data!.Remove(context);
        }
    }

    /// <summary>
    /// Update connection in storage
    /// </summary>
    /// <param name="context">Hub context</param>
    /// <param name="expires">Life period</param>
    public virtual void Update(HubCallerContext context, DateTimeOffset expires)
    {
        lock (_locker)
        {
            // An existing entry keeps its HashSet of groups, while a new one starts with an empty
            // set.
            if (_data!.TryGetValue(context, out var previous))
                _data[context] = (expires, previous.groups);
            else
                _data[context] = (expires, new HashSet<string>());
        }
    }

    public virtual void AddToGroup(HubCallerContext context, string groupName)
    {
        lock (_locker)
        {
            // A context that isn't stored is ignored. The tuple is a copy, but its HashSet is the
            // stored instance, so adding to it changes the stored groups.
            if (_data!.TryGetValue(context, out var tuple))
                tuple.groups.Add(groupName);
        }
    }

    public virtual void AddToGroups(HubCallerContext context, params string[] groupNames)
    {
        lock (_locker)
        {
            // UnionWith skips names the set already holds.
            if (_data!.TryGetValue(context, out var tuple))
                tuple.groups.UnionWith(groupNames);
        }
    }

    public virtual void DeleteFromGroup(HubCallerContext context, string groupName)
    {
        lock (_locker)
        {
            if (_data!.TryGetValue(context, out var tuple))
                tuple.groups.Remove(groupName);
        }
    }

    public virtual void DeleteFromGroups(HubCallerContext context, params string[] groupNames)
    {
        lock (_locker)
        {
            // ExceptWith ignores names that aren't in the set.
            if (_data!.TryGetValue(context, out var tuple))
                tuple.groups.ExceptWith(groupNames);
        }
    }

    /// <summary>
    /// Returns the connection ids that were in the group. For example, two stored connections in
    /// "jobs" give both ids. The contexts themselves stay in storage.
    /// </summary>
    public virtual List<string> DeleteAllContextsFromGroup(string groupName)
    {
        lock (_locker)
        {
            var result = new List<string>();
            foreach (var (context, (_, groups)) in _data!)
            {
                if (groups.Remove(groupName)) result.Add(context.ConnectionId);
            }

            return result;
        }
    }


    public virtual void AbortUser(Guid userId)
    {
        lock (_locker)
        {
            // Guid.ToString gives the lowercase hyphenated form, so only a UserIdentifier written
            // exactly that way matches.
            var contexts = _data!.Where(a => a.Key.UserIdentifier == userId.ToString())
                .Select(a => a.Key)
                .ToList();
            Abort(contexts);
        }
    }
}
