/*
 * Holds one generation output: its timestamp, G-code text, part mass and time.
 */
namespace Aura.Models.Entities;
public class IGenerationResult
{
    public DateTime DateTime { get; set; }
    public string GCode { get; set; }
    public double PartMass { get; set; }
    public double Time { get; set; }
}
