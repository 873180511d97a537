/*
 * Makes a RabbitMQ receive endpoint retry a failing message five times, waiting 1, 3, 5, 5 and 5
 * seconds, so about 19 seconds in total. A ToDeclineException is never retried.
 */
using Aura.Util.Exceptions;
using MassTransit;

namespace Aura.Util.Extensions;

public static class MassTransitExtensions
{
    public static void ConfigureRetry(this IRabbitMqReceiveEndpointConfigurator c)
    {
        c.UseMessageRetry(r =>
        {
            r.Intervals(
                TimeSpan.FromSeconds(1),
                TimeSpan.FromSeconds(3),
                TimeSpan.FromSeconds(5),
                TimeSpan.FromSeconds(5),
                TimeSpan.FromSeconds(5));
            r.Ignore<ToDeclineException>();
        });
    }
}
