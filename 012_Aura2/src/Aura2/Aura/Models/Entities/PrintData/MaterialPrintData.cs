/*
 * Turns a raw consumption figure into a material's length, volume, mass and cost, or restores
 * those four from JSON unchanged. Mass and cost use different formulas for Plastic and Composite;
 * for any other material type they stay zero.
 */
using System;
using Newtonsoft.Json;


namespace Aura2.Aura.Models.Entities.PrintData;

public class MaterialPrintData
{
    private readonly MaterialType axrk;
    private readonly string axrl;
    private readonly double axrm;
    private readonly double axrn;
    private readonly double axro;
    private readonly double axrp;

    public MaterialType MaterialType
    {
        get { return axrk; }
    }

    public string Name
    {
        get { return axrl; }
    }

    public double Length
    {
        get { return axrm; }
    }

    public double Volume
    {
        get { return axrn; }
    }

    public double Mass
    {
        get { return axro; }
    }

    public double Cost
    {
        get { return axrp; }
    }

    [JsonConstructor]
    public MaterialPrintData(MaterialType materialType, string name, double length, double volume, double mass,
        double cost)
    {
        axrk = materialType;
        axrl = name;
        axrm = length;
        axrn = volume;
        axro = mass;
        axrp = cost;
    }

    public MaterialPrintData(string name, MaterialType materialType, double consumption,
        double diameter, double density, double spoolWeightOrLength, double costPerSpool)
    {
        axrl = name;
        axrk = materialType;
        axrm = consumption / 1000.0;
        // Cross-section area from the diameter: 1.75 gives 0.875² × π ≈ 2.405, so a consumption of
        // 10000 yields Length 10 and Volume round(24.05, 1) = 24.1.
        var b = Math.Pow(diameter / 2.0, 2.0) * System.Math.PI;
        axrn = System.Math.Round(b * consumption / 1000.0, 1);

        if (MaterialType == MaterialType.Plastic)
        {
            // Plastic mass is density times the unrounded volume: density 1.24 in the example
            // gives 29.8.
            axro = System.Math.Round(density * b * consumption / 1000.0, 1);
        }
        else if (MaterialType == MaterialType.Composite)
        {
            // Composite mass skips the cross-section, so density here acts per unit of Length.
            axro = System.Math.Round(consumption / 1000.0 * density, 1);
        }

        if (MaterialType == MaterialType.Plastic)
        {
            // Uses the already rounded Mass and is not rounded itself: 29.8 / 1000 × 20 = 0.596. A
            // spool value of zero yields infinity or NaN, not an exception.
            axrp = (Mass / spoolWeightOrLength) * costPerSpool;
        }
        else if (MaterialType == MaterialType.Composite)
        {
            axrp = Math.Round(consumption * costPerSpool / spoolWeightOrLength / 1000.0, 2);
        }
    }
}
