namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Interface pattern for tree support.
    /// </summary>
    public enum TreeInterfaceSupportInfillType
    {
        ZIGZAG,       // Зигзаг
        GRID,         // Сетка
        LINE,         // Линия
        CONCENTRIC, // Концентрическая
        None
    }

    /// <summary>
    /// HOLLOW means no body infill.
    /// </summary>
    public enum TreeSupportBodyInfillType
    {
        HOLLOW,      //Полая
        LINE,        //Линия
        GRID,        //Сетка
        ZIGZAG,       //Зигзаг
        HONEYCOMB    //Соты
    }

    /// <summary>
    /// Starts at 1 like ClassicSupportGenerationMode, so a default zero matches no mode.
    /// </summary>
    public enum TreeSupportGenerationMode
    {
        AUTO = 1,
        MANUAL = 2,
        HYBRID = 3,

        // The names the overhang detection config uses: automatic regions only, enforced
        // (painted) regions only, or both; the two narrower modes have no short name.
        normal_automatic = AUTO,
        normal_enforced = MANUAL,
        normal_automatic_mandatory = HYBRID,
        normal_auto_only_critical = 4,
        normal_enforced_only = 5
    }

    /// <summary>
    /// Overall tree support shape.
    /// </summary>
    public enum TreeSupportStyle
    {
        SLIM,
        STRONG,
        HYBRID,
        ORGANIC,
        Normal,

        // The names the support pieces use for the same styles.
        Slim = SLIM,
        Hybrid = HYBRID,
        Organic = ORGANIC
    }
}
