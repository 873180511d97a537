/*
 * Derives the length, volume, mass and cost of one material from raw consumption and spool data,
 * all computed once in the constructor.
 */
using System;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Entities.PrintData;

namespace Aura2.SettingsDB.Settings.PrintSettings;

public class MaterialPrintData
{
    private readonly MaterialType _materialType;
    private readonly string _name;
    private readonly double _length;
    private readonly double _volume;
    private readonly double _mass;
    private readonly double _cost;

    public MaterialPrintData(string name, MaterialType materialType, double consumption, double diameter, double density, double spoolWeightOrLength,
        double costPerSpool)
    {
        double singleEntityVolumeFactor;
        _name = name;
        _materialType = materialType;
        // Example: consumption 2000 gives length 2, and diameter 1.75 gives a section factor of
        // about 2.405 and a volume of 4.8.
        _length = consumption / 1000;
        singleEntityVolumeFactor = Math.Pow(diameter / 2, 2) * Math.PI;
        _volume = Math.Round(singleEntityVolumeFactor * Length, 1);
        if (MaterialType == MaterialType.Plastic)
        {
            // Plastic mass is density times the unrounded volume: density 1.24 times 4.81 gives
            // 5.96, which rounds to 6.0.
            _mass = Math.Round(density * singleEntityVolumeFactor * Length, 1);
            // Cost uses the rounded mass. For example, mass 6.0 with spool weight 1000 and spool
            // cost 20 gives 0.12.
            _cost = Mass / spoolWeightOrLength * costPerSpool;
        }
        else
        {
            // Any other material type keeps its volume but leaves mass and cost at 0.
            if (MaterialType == MaterialType.CF)
            {
                var mmLength = spoolWeightOrLength * 1000;
                _mass = Math.Round(consumption / 100000 * density, 1);
                // The raw consumption and mmLength are in the same units, so their ratio is the
                // share of the spool used.
                _cost = consumption / mmLength * costPerSpool;
            }
        }
    }

    public MaterialType MaterialType => _materialType;

    public string Name => _name;

    public double Length => _length;

    public double Volume => _volume;

    public double Mass => _mass;

    public double Cost => _cost;
}
