/*
 * Exposes HTTP endpoints over the injected device discovery service: starting a UDP discovery in
 * the background, reading or clearing the found devices, reading status, and streaming newly found
 * devices as Server-Sent Events. The start and stream actions check port and timeout through one
 * shared static validator before starting any discovery. The streaming action clears earlier
 * results, starts its own discovery and polls the service every 500 ms, sending only devices it
 * has not sent before. It ends with a completion event once discovery stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Aura.Monolith.Domain.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;

namespace Aura.Monolith.API.Controllers;

[ApiController]
[Route("api/network")]
public class NetworkController : ControllerBase
{
    /// <summary>
    /// Inclusive bounds used by IsValidDiscoveryRequest, so port 0 and timeouts of 0 or 11 seconds
    /// are rejected while the defaults 7125 and 7 pass.
    /// </summary>
    private const int MinDiscoveryPort = 1;
    private const int MaxDiscoveryPort = 65535;
    private const int MinDiscoveryTimeout = 1;
    private const int MaxDiscoveryTimeout = 10;
    private readonly IDeviceDiscoveryService _discoveryService;

    public NetworkController(IDeviceDiscoveryService discoveryService)
    {
        _discoveryService = discoveryService;
    }

    /// <summary>
    /// Start UDP device discovery
    /// </summary>
    /// <param name="port">UDP port to broadcast discovery packets on (default: 7125)</param>
    /// <param name="timeout">Discovery timeout in seconds (default: 7)</param>
    /// <returns>Discovery initiation status</returns>
    [HttpPost("discovery/start")]
    public IActionResult StartDiscovery([FromQuery] int port = 7125, [FromQuery] int timeout = 7)
    {
        // Validation runs before the in-progress check, so bad input gets a 400 even while a
        // discovery is running.
        if (!IsValidDiscoveryRequest(port, timeout, out var validationError))
        {
            return BadRequest(new { success = false, message = validationError });
        }

        // A running discovery yields 200 with success false, not an error status, so callers must
        // read the success field.
        if (_discoveryService.IsDiscovering)
        {
            return Ok(new { success = false, message = "Discovery already in progress" });
        }

        // Start discovery in background
        _ = Task.Run(async () => await _discoveryService.StartDiscoveryAsync(port, timeout));

        // The response is sent without waiting for the discovery task; devices are read later
        // through the results or stream endpoints.
        return Ok(new { success = true, message = "Discovery started", port, timeout });
    }

    /// <summary>
    /// Get current discovered devices
    /// </summary>
    /// <returns>List of discovered devices</returns>
    [HttpGet("discovery/results")]
    public IActionResult GetDiscoveryResults()
    {
        // Unlike the stream payload, this listing also carries machineId and machineName; count is
        // taken from the same returned collection.
        var devices = _discoveryService.GetDiscoveredDevices();
        return Ok(new
        {
            devices = devices.Select(d => new
            {
                ipAddress = d.IpAddress,
                port = d.Port,
                uuid = d.Uuid,
                location = d.Location,
                discoveredAt = d.DiscoveredAt,
                machineId = d.MachineId,
                machineName = d.MachineName
            }),
            count = devices.Count,
            isDiscovering = _discoveryService.IsDiscovering,
            lastDiscoveryTime = _discoveryService.LastDiscoveryTime
        });
    }

    /// <summary>
    /// Get discovery status
    /// </summary>
    /// <returns>Discovery status information</returns>
    [HttpGet("discovery/status")]
    public IActionResult GetDiscoveryStatus()
    {
        // Each value comes from its own call to the service.
        return Ok(new
        {
            isDiscovering = _discoveryService.IsDiscovering,
            lastDiscoveryTime = _discoveryService.LastDiscoveryTime,
            deviceCount = _discoveryService.GetDiscoveredDevices().Count
        });
    }

    /// <summary>
    /// Clear discovered devices list
    /// </summary>
    /// <returns>Operation result</returns>
    [HttpDelete("discovery/results")]
    public IActionResult ClearResults()
    {
        // Reports success whether or not any devices were stored.
        _discoveryService.ClearDiscoveredDevices();
        return Ok(new { success = true, message = "Discovered devices cleared" });
    }

    /// <summary>
    /// Stream discovery results as Server-Sent Events (SSE)
    /// Clients can connect to this endpoint to receive real-time updates as devices are discovered
    /// </summary>
    /// <param name="cancellationToken">Cancellation token to stop the stream</param>
    /// <param name="port">UDP port to broadcast discovery packets on (default: 7125)</param>
    /// <param name="timeout">Discovery timeout in seconds (default: 7)</param>
    /// <returns>Async enumerable of discovery results</returns>
    [HttpGet("discovery/stream")]
    public async IAsyncEnumerable<string> StreamDiscoveryResults(
        [EnumeratorCancellation] CancellationToken cancellationToken,
        [FromQuery] int port = 7125,
        [FromQuery] int timeout = 7)
    {
        // Bad input produces a single SSE-formatted error event and ends the stream; the status
        // must be set before the first yield, because once the body starts the status can no
        // longer change.
        if (!IsValidDiscoveryRequest(port, timeout, out var validationError))
        {
            Response.StatusCode = 400;
            yield return $"data: {JsonSerializer.Serialize(new { success = false, message = validationError })}\n\n";
            yield break;
        }

        // Set headers for SSE
        Response.ContentType = "text/event-stream";
        // Headers are set before anything is yielded for the same reason.
        Response.Headers.Add("Cache-Control", "no-cache");
        Response.Headers.Add("Connection", "keep-alive");

        // Start discovery
        _discoveryService.ClearDiscoveredDevices();
        // Clearing first stops results from an earlier discovery being streamed as new; this task
        // is never awaited, only polled through IsCompleted.
        var discoveryTask = _discoveryService.StartDiscoveryAsync(port, timeout);

        var sentDeviceKeys = new HashSet<string>();
        var discoveryCompleted = false;

        while (!cancellationToken.IsCancellationRequested && !discoveryCompleted)
        {
            var allDevices = _discoveryService.GetDiscoveredDevices();
            // Read after the device list. The completion check then uses this value, and any
            // devices in the last poll are still sent before the loop ends.
            var isCurrentlyDiscovering = _discoveryService.IsDiscovering;

            // Send newly discovered devices
            var newDevices = allDevices.Where(d => !sentDeviceKeys.Contains($"{d.IpAddress}:{d.Port}")).ToList();

            // Polls with nothing new yield no event, so clients hear only about new devices.
            if (newDevices.Count > 0)
            {
                foreach (var device in newDevices)
                {
                    sentDeviceKeys.Add($"{device.IpAddress}:{device.Port}");
                }

                // count covers this batch only, totalDiscovered the whole list: with 1 device sent
                // earlier and 2 new ones, count is 2 and totalDiscovered 3.
                var devicesPayload = new
                {
                    devices = newDevices.Select(d => new
                    {
                        ipAddress = d.IpAddress,
                        port = d.Port,
                        uuid = d.Uuid,
                        location = d.Location,
                        discoveredAt = d.DiscoveredAt
                    }),
                    count = newDevices.Count,
                    totalDiscovered = allDevices.Count,
                    isDiscovering = isCurrentlyDiscovering,
                    timestamp = DateTime.UtcNow
                };

                // SSE framing: the "data: " prefix and the blank line that ends each event.
                yield return $"data: {JsonSerializer.Serialize(devicesPayload)}\n\n";
            }

            // Check if discovery is complete (when IsDiscovering becomes false and task completes)
            if (!isCurrentlyDiscovering && discoveryTask.IsCompleted)
            {
                // With no devices found, the stream ends without a completion event.
                // totalDevicesFound counts unique ip:port keys, not raw list entries.
                if (sentDeviceKeys.Count > 0)
                {
                    // Send final completion event
                    var completionPayload = new
                    {
                        complete = true,
                        totalDevicesFound = sentDeviceKeys.Count,
                        isDiscovering = false,
                        timestamp = DateTime.UtcNow
                    };
                    yield return $"data: {JsonSerializer.Serialize(completionPayload)}\n\n";
                }
                discoveryCompleted = true;
                break;
            }

            try
            {
                // The token is passed so a client disconnect ends the wait at once instead of
                // after 500 ms.
                await Task.Delay(500, cancellationToken);
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation is logged and ends the stream quietly instead of propagating.
                Console.WriteLine("Discovery stream canceled: " + ex.Message);
                break;
            }
        }
    }

    /// <summary>
    /// Port is checked before timeout, so when both are out of range only the port message is
    /// returned. On success the message is empty.
    /// </summary>
    private static bool IsValidDiscoveryRequest(int port, int timeout, out string message)
    {
        if (port is < MinDiscoveryPort or > MaxDiscoveryPort)
        {
            message = $"port must be between {MinDiscoveryPort} and {MaxDiscoveryPort}";
            return false;
        }

        if (timeout is < MinDiscoveryTimeout or > MaxDiscoveryTimeout)
        {
            message = $"timeout must be between {MinDiscoveryTimeout} and {MaxDiscoveryTimeout} seconds";
            return false;
        }

        message = string.Empty;
        return true;
    }

}
