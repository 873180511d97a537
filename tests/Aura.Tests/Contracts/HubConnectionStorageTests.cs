using System.Security.Claims;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.SignalR;

namespace Aura.Tests.Contracts;

/// <summary>
/// BaseHubConnectionStorage: the record of live hub connections and their groups that every hub
/// service keeps in step with SignalR.
/// </summary>
public class HubConnectionStorageTests
{
    private sealed class Storage : BaseHubConnectionStorage
    {
        public Storage(bool timer = false)
        {
            if (timer) Timer.Start();
        }
    }

    private sealed class Connection(string id, string? user = null) : HubCallerContext
    {
        public bool Aborted { get; private set; }
        public override string ConnectionId => id;
        public override string? UserIdentifier => user;
        public override ClaimsPrincipal? User => null;
        public override IDictionary<object, object?> Items { get; } = new Dictionary<object, object?>();
        public override IFeatureCollection Features { get; } = new FeatureCollection();
        public override CancellationToken ConnectionAborted => CancellationToken.None;
        public override void Abort() => Aborted = true;
    }

    [Fact]
    public void Clearing_a_group_names_only_the_connections_that_were_in_it()
    {
        var storage = new Storage();
        var a = new Connection("a");
        var b = new Connection("b");
        storage.Add(a, DateTimeOffset.MaxValue);
        storage.Add(b, DateTimeOffset.MaxValue);
        storage.AddToGroups(a, "g1", "g2");
        storage.AddToGroup(b, "g2");
        storage.DeleteFromGroup(b, "g2");

        Assert.Equal(["a"], storage.DeleteAllContextsFromGroup("g2"));
        Assert.Empty(storage.DeleteAllContextsFromGroup("g2"));
        Assert.Equal(["a"], storage.DeleteAllContextsFromGroup("g1"));
    }

    [Fact]
    public void A_new_expiry_keeps_the_groups_and_an_unknown_connection_joins_none()
    {
        var storage = new Storage();
        var a = new Connection("a");
        storage.Add(a, DateTimeOffset.MaxValue);
        storage.AddToGroup(a, "g");
        storage.Update(a, DateTimeOffset.MaxValue.AddDays(-1));
        storage.AddToGroup(new Connection("stranger"), "g");

        Assert.Equal(["a"], storage.DeleteAllContextsFromGroup("g"));
    }

    [Fact]
    public void Aborting_a_user_ends_only_that_users_connections_and_forgets_them()
    {
        var storage = new Storage();
        var user = Guid.NewGuid();
        var mine = new Connection("mine", user.ToString());
        var other = new Connection("other", Guid.NewGuid().ToString());
        storage.Add(mine, DateTimeOffset.MaxValue);
        storage.Add(other, DateTimeOffset.MaxValue);
        storage.AddToGroup(mine, "g");

        storage.AbortUser(user);

        Assert.True(mine.Aborted);
        Assert.False(other.Aborted);
        Assert.Empty(storage.DeleteAllContextsFromGroup("g"));
    }

    [Fact]
    public async Task The_running_timer_aborts_a_connection_once_its_expiry_has_passed()
    {
        var storage = new Storage(timer: true);
        var expired = new Connection("expired");
        var live = new Connection("live");
        storage.Add(expired, DateTimeOffset.UtcNow.AddMilliseconds(-1));
        storage.Add(live, DateTimeOffset.MaxValue);

        for (var i = 0; i < 30 && !expired.Aborted; i++) await Task.Delay(100);

        Assert.True(expired.Aborted);
        Assert.False(live.Aborted);
    }
}
