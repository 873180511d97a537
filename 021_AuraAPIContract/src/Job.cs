namespace Aura.API.Contract
{
    /// <summary>
    /// Members have implicit values from zero in declaration order, so reordering changes their
    /// numbers.
    /// </summary>
    public enum JobState
    {
        NotStarted,
        Start,
        Pause,
        Cancel,
        Resume,
        Finish,
        /// <summary>
        /// The job is running on the printer.
        /// </summary>
        Printing,
        /// <summary>
        /// Pausing after a cold pause.
        /// </summary>
        PausingAfterColdPause,

        // Names the callers use for the same states; each shares the value of the state it names.
        Created = NotStarted,
        Started = Start,
        Paused = Pause,
        Cancelled = Cancel,
        Resumed = Resume,
        Finished = Finish,
        JobDone = Finish,
        Running = Printing,
        Printed = Printing
    }
    public enum EndStatus
    {
        SUCCESS,
        CANCELLED,
        UNKNOWN,
        /// <summary>
        /// The job did not end in a print.
        /// </summary>
        Failed,

        // Names the callers use for the same end states.
        Successful = SUCCESS,
        Finished = SUCCESS,
        Cancelled = CANCELLED,
        /// <summary>
        /// The job was ended by what the printer reported, so how it ended is not known.
        /// </summary>
        ValidatorChange = UNKNOWN
    }
    public enum MaterialType
    {
        PLASTIC,
        FIBER,
        Plastic = PLASTIC,
        Fiber = FIBER
    }
}
