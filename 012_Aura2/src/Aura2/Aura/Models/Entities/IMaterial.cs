namespace Aura2.Aura.Models.Entities
{
    /// <summary>
    /// Material temperatures and extruder settings; temperatures are whole degrees.
    /// </summary>
    public interface IMaterial
    {
        string Name { get; }
        //на первом слое
        int TemperatureOnFLs { get; }
        int TemperaturePrint { get; }
        int BedTemperature { get; }
        int BedTemperatureOnFLs { get; }
        int ChamberTemperature { get; }

        //настройки экструдера
        double ExtraLengthPOnToolChange { get; }//Prom: LengthPostPurge Nova, Sk2, Sk3: PurgeLength  Marlin: ExtraLengthPOnToolChange
        bool EnablePrintCooling { get; }//Prom: EnablePrintCooling Nova, Sk2, Sk3: CoolingEnabled Marlin: EnablePrintCooling
        double RetractionLengthOnTravel { get; }//Prom: - Nova, Sk2, Sk3: - Marlin:RetractionLengthOnTravel

        /// <summary>
        /// TemperaturePreheat and TemperatureWait are only meaningful when EnablePreheat is true.
        /// </summary>
        bool EnablePreheat { get; }
        int TemperaturePreheat { get; }
        int TemperatureWait { get; }
    }
}
