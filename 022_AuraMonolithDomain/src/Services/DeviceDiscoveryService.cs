/*
 * Finds printers on the local network that run Moonraker. SSDP M-SEARCH requests go out by
 * multicast and then by subnet broadcast on each usable IPv4 interface, and the replies from both
 * phases are merged into one shared dictionary. Each responding IP is then probed over HTTP at
 * /server/info, and only confirmed hosts go into _discoveredDevices, where they stay until the
 * next discovery or ClearDiscoveredDevices. StartDiscoveryAsync drives the whole pipeline, and
 * GetDiscoveredDevices reads its result.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Collections.Concurrent;
using Microsoft.Extensions.Configuration;

namespace Aura.Monolith.Domain.Services;

public class DeviceDiscoveryService : IDeviceDiscoveryService
{
    /// <summary>
    /// When NetworkDiscovery:SsdpEndpoint parses, the constructor replaces this multicast group
    /// with the configured endpoint, so every send uses that target instead.
    /// </summary>
    private readonly IPEndPoint SsdpEndpoint = new IPEndPoint(IPAddress.Parse("239.255.255.250"), SsdpPort);
    // Set from NetworkDiscovery:SsdpEndpoint (e.g. 127.0.0.1:1900): the search then goes to that
    // address alone, from the loopback interface, with no multicast and no broadcast.
    private readonly IPEndPoint? _configuredEndpoint;
    private const int SsdpPort = 1900;
    private static readonly TimeSpan MulticastRetryDelay = TimeSpan.FromMilliseconds(350);
    private const int MulticastRetryCount = 3;
    private const string SsdpMSearchRequest = "M-SEARCH * HTTP/1.1\r\n" +
                                              "HOST: 239.255.255.250:1900\r\n" +
                                              "MAN: \"ssdp:discover\"\r\n" +
                                              "MX: 1\r\n" +
                                              "ST: ssdp:all\r\n" +
                                              "X-SPECIAL-MARKER: BELVEVIA3D\r\n\r\n";

    private readonly IHttpClientFactory _httpClientFactory;
    /// <summary>
    /// Marked volatile so that IsDiscovering, read from another thread, sees the flag set and
    /// cleared by StartDiscoveryAsync.
    /// </summary>
    private volatile bool _isDiscovering;
    private DateTime? _lastDiscoveryTime;
    /// <summary>
    /// Holds only hosts that passed the HTTP probe, keyed "ip:port"; the first entry for a key
    /// wins.
    /// </summary>
    private readonly ConcurrentDictionary<string, DiscoveredDevice> _discoveredDevices = new();
    private const int DefaultPort = 7125;

    public bool IsDiscovering => _isDiscovering;
    public DateTime? LastDiscoveryTime => _lastDiscoveryTime;

    public DeviceDiscoveryService(
        IHttpClientFactory httpClientFactory,
        IConfiguration configuration)
    {
        _httpClientFactory = httpClientFactory;
        if (IPEndPoint.TryParse(configuration["NetworkDiscovery:SsdpEndpoint"] ?? "", out var endpoint))
            SsdpEndpoint = _configuredEndpoint = endpoint;
    }

    /// <summary>
    /// Returns at once if a run is already in progress. Otherwise it clears earlier results, so a
    /// run that finds nothing leaves the list empty. An exception from the SSDP phase, such as no
    /// usable interface, reaches the caller; the finally block still resets the flag, and
    /// LastDiscoveryTime is left unchanged.
    /// </summary>
    public async Task StartDiscoveryAsync(int port = DefaultPort, int timeoutSeconds = 3)
    {
        if (_isDiscovering) return;

        _isDiscovering = true;
        _discoveredDevices.Clear();

        try
        {
            // Step 1: SSDP discovery
            var ssdpDevices = await SendSsdpDiscoveryAsync(timeoutSeconds);
            
            // Step 2: Verify each SSDP response is actually Moonraker by probing /server/info
            await VerifyMoonrakerInstancesAsync(ssdpDevices, port);
            
            _lastDiscoveryTime = DateTime.Now;
        }
        finally
        {
            _isDiscovering = false;
        }
    }

    /// <summary>
    /// Runs the multicast phase for the full timeout and then the broadcast phase for at most 3
    /// seconds, so the default of 3 gives about 6 seconds. Both phases write into the same
    /// dictionary, keyed "ip:port:USN", so a device answering both ways is kept once.
    /// </summary>
    private async Task<List<SsdpResponse>> SendSsdpDiscoveryAsync(int timeoutSeconds)
    {
        var responses = new ConcurrentDictionary<string, SsdpResponse>();
        var interfaces = GetDiscoveryNetworkInterfaces();
        if (interfaces.Count == 0)
            throw new Exception("No IPv4 address found on this machine");

        Console.WriteLine($"SSDP discovery interfaces: {string.Join(", ", interfaces.Select(i => $"{i.Name}({i.Address})"))}");

        using var multicastCts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds));
        await Task.WhenAll(interfaces.Select(networkInterface =>
            RunMulticastDiscoveryOnInterfaceAsync(networkInterface, responses, multicastCts.Token)).ToList());

        var discoveredCount = responses.Count;
        Console.WriteLine($"SSDP multicast found {discoveredCount} device response(s), running subnet broadcast discovery too.");

        using var broadcastCts = new CancellationTokenSource(TimeSpan.FromSeconds(Math.Min(timeoutSeconds, 3)));
        await Task.WhenAll(interfaces.Select(networkInterface =>
            RunBroadcastDiscoveryOnInterfaceAsync(networkInterface, responses, broadcastCts.Token)).ToList());

        Console.WriteLine($"SSDP discovery merged {responses.Count} device response(s) from multicast and broadcast.");
        return responses.Values.ToList();
    }

    private sealed record DiscoveryNetworkInterface(string Name, IPAddress Address, IPAddress IPv4Mask);

    private async Task RunMulticastDiscoveryOnInterfaceAsync(
        DiscoveryNetworkInterface networkInterface,
        ConcurrentDictionary<string, SsdpResponse> responses,
        CancellationToken cancellationToken)
    {
        // The receive loop only ends when the token is cancelled, so each interface task lasts
        // about the whole phase timeout, not just the three sends.
        var requestBytes = Encoding.UTF8.GetBytes(SsdpMSearchRequest);
        using var udpClient = CreateBoundUdpClient(networkInterface.Address);

        // These options are skipped for a configured endpoint: the request is then plain unicast
        // to that address.
        if (_configuredEndpoint == null)
        {
        // Joins the group on this interface, routes outgoing multicast through it, and uses a TTL
        // of 1 so the request stays on the local subnet.
        udpClient.Client.SetSocketOption(
            SocketOptionLevel.IP,
            SocketOptionName.AddMembership,
            new MulticastOption(SsdpEndpoint.Address, networkInterface.Address));
        udpClient.Client.SetSocketOption(
            SocketOptionLevel.IP,
            SocketOptionName.MulticastInterface,
            networkInterface.Address.GetAddressBytes());
        udpClient.Client.SetSocketOption(
            SocketOptionLevel.IP,
            SocketOptionName.MulticastTimeToLive,
            1);
        }

        // Receiving starts before the first send so that replies to it are not missed.
        var receiveTask = ReceiveSsdpResponsesAsync(udpClient, responses, cancellationToken);
        try
        {
            // Sends up to 3 times, 350 ms apart, because UDP requests and replies can be lost. If
            // the timeout fires during the delay, Task.Delay throws OperationCanceledException,
            // which is logged below.
            for (var attempt = 0; attempt < MulticastRetryCount && !cancellationToken.IsCancellationRequested; attempt++)
            {
                await udpClient.SendAsync(requestBytes, requestBytes.Length, SsdpEndpoint);
                await Task.Delay(MulticastRetryDelay, cancellationToken);
            }
        }
        catch (OperationCanceledException ex)
        {
            Console.WriteLine($"SSDP multicast discovery canceled on {networkInterface.Address}: {ex.Message}");
        }
        catch (SocketException ex)
        {
            Console.WriteLine($"SSDP multicast socket error on {networkInterface.Address}: {ex.Message}");
        }

        await receiveTask;
    }

    private async Task RunBroadcastDiscoveryOnInterfaceAsync(
        DiscoveryNetworkInterface networkInterface,
        ConcurrentDictionary<string, SsdpResponse> responses,
        CancellationToken cancellationToken)
    {
        // A null result means the mask yields no usable broadcast address, for example /32 or a
        // zero mask, and the interface is skipped.
        var broadcastAddress = GetBroadcastAddress(networkInterface.Address, networkInterface.IPv4Mask);
        if (broadcastAddress == null)
            return;

        var requestBytes = Encoding.UTF8.GetBytes(SsdpMSearchRequest);
        using var udpClient = CreateBoundUdpClient(networkInterface.Address);
        udpClient.EnableBroadcast = true;
        var receiveTask = ReceiveSsdpResponsesAsync(udpClient, responses, cancellationToken);

        try
        {
            for (var attempt = 0; attempt < MulticastRetryCount && !cancellationToken.IsCancellationRequested; attempt++)
            {
                await udpClient.SendAsync(requestBytes, requestBytes.Length, new IPEndPoint(broadcastAddress, SsdpPort));
                await Task.Delay(MulticastRetryDelay, cancellationToken);
            }
        }
        catch (OperationCanceledException ex)
        {
            Console.WriteLine($"SSDP broadcast discovery canceled on {networkInterface.Address}: {ex.Message}");
        }
        catch (SocketException ex)
        {
            Console.WriteLine($"SSDP broadcast socket error on {networkInterface.Address}: {ex.Message}");
        }

        await receiveTask;
    }

    /// <summary>
    /// Binding to port 0 takes a free ephemeral port on the given local address, so replies come
    /// back to this socket on this interface.
    /// </summary>
    private static UdpClient CreateBoundUdpClient(IPAddress localAddress)
    {
        var client = new UdpClient(AddressFamily.InterNetwork);
        client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);
        client.Client.Bind(new IPEndPoint(localAddress, 0));
        return client;
    }

    /// <summary>
    /// Keeps only datagrams that contain both "SERVER: Moonraker" and the custom marker header
    /// anywhere in their text, ignoring case. Cancellation and a disposed socket both end the loop
    /// quietly.
    /// </summary>
    private async Task ReceiveSsdpResponsesAsync(
        UdpClient udpClient,
        ConcurrentDictionary<string, SsdpResponse> responses,
        CancellationToken cancellationToken)
    {
        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                var result = await udpClient.ReceiveAsync(cancellationToken);
                var response = Encoding.UTF8.GetString(result.Buffer);
                Console.WriteLine("scan device message:"+response);
                if (response.IndexOf("SERVER: Moonraker", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                if (response.IndexOf("X-SPECIAL-MARKER: BELVEVIA3D", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;

                var ssdpResponse = ParseSsdpResponse(response, result.RemoteEndPoint);
                if (ssdpResponse != null)
                {
                    // USN is part of the key, so one host that announces several services can add
                    // several entries. They are reduced to one per IP before probing.
                    var key = $"{ssdpResponse.Ip}:{ssdpResponse.Port}:{ssdpResponse.Uuid}";
                    responses.TryAdd(key, ssdpResponse);
                }
            }
        }
        catch (OperationCanceledException ex)
        {
            Console.WriteLine($"SSDP discovery canceled: {ex.Message}");
        }
        catch (SocketException ex)
        {
            Console.WriteLine($"SSDP discovery socket error: {ex.Message}");
        }
        catch (ObjectDisposedException) { }
    }

    /// <summary>
    /// Keeps adapters that are up, Ethernet or Wi-Fi only, with a non-loopback IPv4 address and a
    /// mask. Grouping by address keeps the first adapter when two report the same IP.
    /// </summary>
    private List<DiscoveryNetworkInterface> GetDiscoveryNetworkInterfaces()
    {
        // A /32 mask gives no broadcast address, so only the configured endpoint is searched.
        if (_configuredEndpoint != null)
            return [new DiscoveryNetworkInterface("loopback", IPAddress.Loopback, IPAddress.Broadcast)];
        return NetworkInterface.GetAllNetworkInterfaces()
            .Where(adapter => adapter.OperationalStatus == OperationalStatus.Up)
            .Where(adapter => !IsVirtualAdapter(adapter))
            .SelectMany(adapter => adapter.GetIPProperties().UnicastAddresses
                .Where(address => address.Address.AddressFamily == AddressFamily.InterNetwork)
                .Where(address => !IPAddress.IsLoopback(address.Address))
                .Where(address => address.IPv4Mask != null)
                .Select(address => new DiscoveryNetworkInterface(adapter.Name, address.Address, address.IPv4Mask)))
            .GroupBy(item => item.Address)
            .Select(group => group.First())
            .ToList();
    }

    private static IPAddress? GetBroadcastAddress(IPAddress address, IPAddress subnetMask)
    {
        var addressBytes = address.GetAddressBytes();
        var maskBytes = subnetMask.GetAddressBytes();
        if (addressBytes.Length != maskBytes.Length)
            return null;

        var broadcastBytes = new byte[addressBytes.Length];
        for (var i = 0; i < broadcastBytes.Length; i++)
        {
            broadcastBytes[i] = (byte)(addressBytes[i] | ~maskBytes[i]);
        }

        var broadcastAddress = new IPAddress(broadcastBytes);
        return broadcastAddress.Equals(IPAddress.Broadcast) || broadcastAddress.Equals(address)
            ? null
            : broadcastAddress;
    }

    /// <summary>
    /// Anything other than Wireless80211 or Ethernet, including the default arm, counts as virtual
    /// and is excluded.
    /// </summary>
    private bool IsVirtualAdapter(NetworkInterface adapter)
    {
        return adapter.NetworkInterfaceType switch
        {
            NetworkInterfaceType.Loopback => true,
            NetworkInterfaceType.Tunnel => true,
            NetworkInterfaceType.Unknown => true,
            NetworkInterfaceType.Wireless80211 => false,
            NetworkInterfaceType.Ethernet => false,
            _ => true
        };
    }

    private class SsdpResponse
    {
        public string Ip { get; set; } = string.Empty;
        public int Port { get; set; }
        public string? Uuid { get; set; }
        public string? Location { get; set; }
        public string? ServerInfo { get; set; }
        public string? MachineId { get; set; }
        public string? MachineName { get; set; }
    }

    /// <summary>
    /// Splits the reply into CRLF lines and takes the header name up to the first colon, so the
    /// status line (no colon) is ignored. Names are upper-cased, so matching ignores case, and a
    /// repeated header overwrites the earlier value.
    /// </summary>
    private static SsdpResponse? ParseSsdpResponse(string response, IPEndPoint remoteEndpoint)
    {
        var device = new SsdpResponse
        {
            Ip = remoteEndpoint.Address.ToString()
        };

        var lines = response.Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
        foreach (var line in lines)
        {
            var separatorIndex = line.IndexOf(':');
            if (separatorIndex <= 0) continue;

            var key = line[..separatorIndex].Trim().ToUpperInvariant();
            var value = line[(separatorIndex + 1)..].Trim();

            switch (key)
            {
                case "LOCATION":
                    device.Location = value;
                    // Port comes from the LOCATION URL. A URL without an explicit port gives the
                    // scheme default, 80 for http. Port stays 0 when LOCATION is missing or not
                    // absolute, and the probe then uses the caller's port.
                    if (Uri.TryCreate(value, UriKind.Absolute, out var uri))
                    {
                        device.Port = uri.Port;
                    }
                    break;
                case "USN":
                    device.Uuid = value;
                    break;
                case "SERVER":
                    device.ServerInfo = value;
                    break;
                case "X-MACHINE-ID":
                    device.MachineId = value;
                    break;
                case "X-MACHINE-NAME":
                    device.MachineName = value;
                    break;
            }
        }

        return device;
    }

    /// <summary>
    /// Probes one SSDP reply per IP, the first one seen, with at most 10 requests in flight. A
    /// non-success status, a body that fails the Moonraker check, or any exception just leaves that
    /// host out.
    /// </summary>
    private async Task VerifyMoonrakerInstancesAsync(
        List<SsdpResponse> ssdpDevices,
        int port)
    {
        var semaphore = new SemaphoreSlim(10);
        var tasks = new List<Task>();
        var httpClient = _httpClientFactory.CreateClient("MoonrakerProbe");

        var uniqueDevices = ssdpDevices
            .GroupBy(d => d.Ip)
            .Select(g => g.First())
            .ToList();

        foreach (var device in uniqueDevices)
        {
            // Waiting here, before Task.Run, keeps the loop from starting an 11th probe until one
            // releases the semaphore in its finally block.
            await semaphore.WaitAsync();

            tasks.Add(Task.Run(async () =>
            {
                try
                {
                    var devicePort = device.Port > 0 ? device.Port : port;
                    var url = $"http://{device.Ip}:{devicePort}/server/info";
                    var response = await httpClient.GetAsync(url);

                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        if (IsMoonrakerResponse(json))
                        {
                            var key = $"{device.Ip}:{devicePort}";
                            _discoveredDevices.TryAdd(key, new DiscoveredDevice
                            {
                                IpAddress = device.Ip,
                                Port = devicePort,
                                Uuid = device.Uuid,
                                Location = device.Location,
                                MachineId = device.MachineId,
                                MachineName = device.MachineName,
                                DiscoveredAt = DateTime.Now
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Moonraker probe failed: {ex.Message}");
                }
                finally
                {
                    semaphore.Release();
                }
            }));
        }

        await Task.WhenAll(tasks);
    }

    /// <summary>
    /// A plain substring test, not JSON parsing. A body containing "klippy_state" passes; otherwise
    /// it must contain both "software_version" and "moonraker" anywhere.
    /// </summary>
    private static bool IsMoonrakerResponse(string json)
    {
        return json.Contains("\"klippy_state\"", StringComparison.OrdinalIgnoreCase)
               || (json.Contains("\"software_version\"", StringComparison.OrdinalIgnoreCase)
                   && json.Contains("moonraker", StringComparison.OrdinalIgnoreCase));
    }

    public List<DiscoveredDevice> GetDiscoveredDevices()
    {
        // Returns a new list ordered by probe time, so callers can change it without touching the
        // stored devices.
        return _discoveredDevices.Values.OrderBy(d => d.DiscoveredAt).ToList();
    }

    public void ClearDiscoveredDevices()
    {
        _discoveredDevices.Clear();
    }
}
