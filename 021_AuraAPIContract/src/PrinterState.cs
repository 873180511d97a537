namespace Aura.API.Contract
{
    /// <summary>
    /// Unknown is zero, so an unset or default state reads as Unknown.
    /// </summary>
    public enum PrinterState
    {
        Unknown,
        Idle,
        Busy,
        Printing,
        Pausing,
        Paused,
        Resuming,
        PrintFinished,
        Halted,
        UpdatingFirmware,
        Disconnected,

        // Names the callers use for the idle printer that can take a job.
        Waiting = Idle,
        Ready = Idle
    }
}
