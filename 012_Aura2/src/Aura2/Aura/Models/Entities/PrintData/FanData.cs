namespace Aura2.Aura.Models.Entities.PrintData;

/// <summary>
/// Fan state by index. PowerPercent changes only through UpdateFanPercent or a subclass.
/// </summary>
public class FanData
{
    private readonly int axrg;
    private int axrh;

    public FanData() { }

    public virtual int Index
    {
        get { return axrg; }
    }

    public virtual int PowerPercent
    {
        get { return axrh; }
        protected set { axrh = value; }
    }

    public FanData(int index)
    {
        axrg = index;
    }

    /// <summary>
    /// The percent is stored as given, with no range check.
    /// </summary>
    public void UpdateFanPercent(int percent)
    {
        PowerPercent = percent;
    }

    // The names the post-processors use: the speed on the 0 to 255 scale of the fan command, and
    // the fan's channel.
    public void SetFanSpeed(int speed) => UpdateFanPercent(speed * 100 / 255);
    public int FanChannel => Index;
    public int FanChannelLocation => 0;
    public int FanType => Index;
    public int StartFanSpeed
    {
        get => PowerPercent;
        set => UpdateFanPercent(value);
    }
    public int GetFanSpeed => PowerPercent;
}
