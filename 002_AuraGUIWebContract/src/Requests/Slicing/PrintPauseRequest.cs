/*
 * A print pause at PrintZUM with a message; Reason defaults to "MagnetInsertion".
 */
namespace Aura.GUI.Web.Contract.Requests.Slicing;

public sealed class PrintPauseRequest
{
    public long PrintZUM { get; set; }

    public string Message { get; set; }

    public string Reason { get; set; } = "MagnetInsertion";
}
