/*
 * Marks the start of a layer by its number and height, both fixed at construction. It also carries
 * three settable values: the time accumulated before the layer starts, a time-left text and a
 * pause code. Several properties are alternate names over these same fields.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class CurrentLayer : PPBlock
  {
    private readonly int _layerNumber;
    private readonly float _layerHeight;

    private double _accumulatedTimeBeforeLayerStart;
    private string _totalTimeLeft;
    private string _pauseGCode;

    /// <summary>
    /// LayerNr returns this same number, so the two names can never disagree.
    /// </summary>
    public int LayerNumber => _layerNumber;
    public int LayerNr => LayerNumber;
    public string Comment => PauseGCode;

    public float LayerHeight => _layerHeight;

    /// <summary>
    /// Shares its backing field with TotalTimeToPrintAtEnd, so setting one changes the other.
    /// TotalTimeLeft and LayerTime also share a field, as do PauseGCode, CustomCommands and
    /// Comment.
    /// </summary>
    public double AccumulatedTimeBeforeLayerStart { get => _accumulatedTimeBeforeLayerStart; set => _accumulatedTimeBeforeLayerStart = value; }

    public string TotalTimeLeft { get => _totalTimeLeft; set => _totalTimeLeft = value; }

    public string PauseGCode { get => _pauseGCode; set => _pauseGCode = value; }

    /// <summary>
    /// The code writer's names: the print time before this layer starts, the layer time text and
    /// the layer's own commands (its pause code).
    /// </summary>
    public double TotalTimeToPrintAtEnd { get => _accumulatedTimeBeforeLayerStart; set => _accumulatedTimeBeforeLayerStart = value; }
    public string LayerTime { get => _totalTimeLeft; set => _totalTimeLeft = value; }
    public string CustomCommands { get => _pauseGCode; set => _pauseGCode = value; }

    public CurrentLayer(int layerNumber, float layerHeight)
    {
      _layerNumber = layerNumber;
      _layerHeight = layerHeight;
    }
  }
}
