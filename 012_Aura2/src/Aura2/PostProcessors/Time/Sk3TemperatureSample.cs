using System;

namespace Aura2.PostProcessors.Time
{
    /// <summary>温度样本</summary>
    public sealed record Sk3TemperatureSample(DateTime Time, string Heater, double Temperature, double Target);
}
