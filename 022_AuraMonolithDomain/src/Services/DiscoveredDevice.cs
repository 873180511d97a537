/*
 * Describes one device found on the network: its address and port, optional identifiers and the
 * time it was found.
 */
namespace Aura.Monolith.Domain.Services;

public class DiscoveredDevice
{
    public string IpAddress { get; set; } = string.Empty;

    public int Port { get; set; }

    public string? Uuid { get; set; }

    public string? Location { get; set; }

    public string? MachineId { get; set; }

    public string? MachineName { get; set; }

    public DateTime DiscoveredAt { get; set; }
}
