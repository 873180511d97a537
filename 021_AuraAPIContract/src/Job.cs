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
        Finish
    }
    public enum EndStatus
    {
        SUCCESS,
        CANCELLED,
        UNKNOWN
    }
    public enum MaterialType
    {
        PLASTIC,
        FIBER
    }
}
