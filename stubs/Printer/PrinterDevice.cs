// Stand-in for a networked printer (a device), for network discovery: on loopback it answers the
// SSDP M-SEARCH that DeviceDiscoveryService sends, pointing LOCATION at its own HTTP port, and
// answers GET /server/info there. It commands nothing.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PrinterStandIn;

public sealed class PrinterDevice : IDisposable
{
    private readonly UdpClient _ssdp;
    private readonly HttpListener _http = new();
    private readonly CancellationTokenSource _stop = new();

    public int SsdpPort { get; }
    public int HttpPort { get; }
    public string MachineName { get; }
    public string Uuid { get; } = Guid.NewGuid().ToString();

    /// <summary>Port 0 takes a free port.</summary>
    public PrinterDevice(int ssdpPort = 0, int httpPort = 0, string machineName = "stand-in printer")
    {
        MachineName = machineName;
        _ssdp = new UdpClient(new IPEndPoint(IPAddress.Loopback, ssdpPort));
        SsdpPort = ((IPEndPoint)_ssdp.Client.LocalEndPoint!).Port;
        HttpPort = httpPort != 0 ? httpPort : FreeTcpPort();
        _http.Prefixes.Add($"http://127.0.0.1:{HttpPort}/");
    }

    public void Start()
    {
        _http.Start();
        _ = Task.Run(AnswerSearchesAsync);
        _ = Task.Run(AnswerHttpAsync);
    }

    private async Task AnswerSearchesAsync()
    {
        while (!_stop.IsCancellationRequested)
        {
            UdpReceiveResult request;
            try { request = await _ssdp.ReceiveAsync(_stop.Token); }
            catch (Exception) { return; }
            var text = Encoding.UTF8.GetString(request.Buffer);
            if (!text.StartsWith("M-SEARCH", StringComparison.OrdinalIgnoreCase)) continue;
            var answer = "HTTP/1.1 200 OK\r\n" +
                         "CACHE-CONTROL: max-age=1800\r\n" +
                         $"LOCATION: http://127.0.0.1:{HttpPort}/\r\n" +
                         "SERVER: Moonraker/stand-in\r\n" +
                         "ST: ssdp:all\r\n" +
                         $"USN: uuid:{Uuid}\r\n" +
                         "X-SPECIAL-MARKER: BELVEVIA3D\r\n" +
                         $"X-MACHINE-ID: {Uuid}\r\n" +
                         $"X-MACHINE-NAME: {MachineName}\r\n\r\n";
            var bytes = Encoding.UTF8.GetBytes(answer);
            await _ssdp.SendAsync(bytes, bytes.Length, request.RemoteEndPoint);
        }
    }

    private async Task AnswerHttpAsync()
    {
        while (_http.IsListening)
        {
            HttpListenerContext context;
            try { context = await _http.GetContextAsync(); }
            catch (Exception) { return; }
            var found = context.Request.Url?.AbsolutePath == "/server/info";
            var body = found
                ? "{\"result\":{\"klippy_connected\":true,\"klippy_state\":\"ready\",\"software_version\":\"stand-in\",\"moonraker_version\":\"stand-in\"}}"
                : "{\"error\":{\"code\":404,\"message\":\"Not Found\"}}";
            context.Response.StatusCode = found ? 200 : 404;
            context.Response.ContentType = "application/json";
            var bytes = Encoding.UTF8.GetBytes(body);
            // The listener's Stop closes open responses itself: one that is written while it stops fails inside the listener.
            lock (_http)
            {
                if (!_http.IsListening) return;
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        }
    }

    private static int FreeTcpPort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        _stop.Cancel();
        _ssdp.Dispose();
        lock (_http)
        {
            if (_http.IsListening) _http.Stop();
            _http.Close();
        }
    }
}
