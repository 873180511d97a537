namespace Aura2.Aura.Models.Entities.Total
{
    /// <summary>
    /// Per-slot extruder and material settings merged into one view.
    /// </summary>
    public interface ISEMTotal
    {
        Slot Slot { get; }
        double HeatupSpeed { get; }
        bool HasFan { get; }
        /// <summary>
        /// FanIndex is only meaningful when HasFan is true.
        /// </summary>
        int FanIndex { get; }

        //на первом слое
        double FirstLayersHeight { get; }
        int TemperatureOnFLs { get; }
        int TemperaturePrint { get; }

        //настройки экструдера
        bool EnablePreheat { get; }
        int TemperaturePreheat { get; }
        int TemperatureWait { get; }
        double ExtraLengthPOnToolChange { get; }//Prom: LengthPostPurge Nova, Sk2, Sk3: PurgeLength  Marlin: ExtraLengthPOnToolChange
        double RetractionLengthOnTravel { get; }//Prom: - Nova, Sk2, Sk3: - Marlin:RetractionLengthOnTravel
        bool EnablePrintCooling { get; }//Prom: EnablePrintCooling Nova, Sk2, Sk3: CoolingEnabled Marlin: EnablePrintCooling
        int ChamberTemperature { get; } // Chamber temperature
    }
}
