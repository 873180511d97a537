/*
 * Turns per-extruder material records into consumed amounts, summed per material name and type.
 * Plastic amounts are lengths multiplied by the circular cross-section area of the printer model's
 * extruder diameter. Fiber amounts pass through unchanged. FromSource takes lengths from the
 * Source's own records. FromValues takes them from caller lists and uses the records only for
 * names and types. Both methods feed their rows to GroupSame.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Services;

public record CalculatedMaterialConsumption(string Name, double Consumed, MaterialType Type);

public static class CalculatedMaterialConsumptionExtensions
{
    /// <summary>
    /// Sums consumed amounts per type; any other material type is ignored, and an empty sequence
    /// gives (0, 0).
    /// </summary>
    public static (double TotalPlastic, double TotalFiber) Totals(
        this IEnumerable<CalculatedMaterialConsumption> consumptions)
    {
        double plastic = consumptions.Where(a => a.Type == MaterialType.PLASTIC).Sum(a => a.Consumed);
        double fiber = consumptions.Where(a => a.Type == MaterialType.FIBER).Sum(a => a.Consumed);
        return (plastic, fiber);
    }
}
public class MaterialConsumptionCalculator : IMaterialConsumptionCalculator
{
    /// <summary>
    /// Uses each record's Count as the length, so the result reflects the amounts already stored on
    /// the Source.
    /// </summary>
    public IEnumerable<CalculatedMaterialConsumption> FromSource(PrinterModel printerModel, Source source)
    {
        // A missing source or one without material records yields an empty sequence rather than
        // null.
        if (source == null || source.MaterialConsumptions == null || source.MaterialConsumptions.Count == 0)
        {
            return Enumerable.Empty<CalculatedMaterialConsumption>();
        }

        // Area of a circle from its diameter, π·d²/4; for example, diameter 2 gives π ≈ 3.14, so a
        // Count of 10 becomes about 31.4.
        double area = printerModel.ExtruderDiameterM * printerModel.ExtruderDiameterM * Math.PI / 4;
        List<CalculatedMaterialConsumption> result = new List<CalculatedMaterialConsumption>();
        // Sorting by ExtruderIndex fixes the order that FromValues relies on to pair list
        // positions with records.
        List<MaterialConsumption> plasticMatConsumptions = (from a in source.MaterialConsumptions where a.MaterialType == MaterialType.PLASTIC orderby a.ExtruderIndex select a).ToList();
        List<MaterialConsumption> fiberMatConsumptions = (from a in source.MaterialConsumptions where a.MaterialType == MaterialType.FIBER orderby a.ExtruderIndex select a).ToList();
        for (int i = 0; i < plasticMatConsumptions.Count(); i++)
        {
            if (i > plasticMatConsumptions.Count - 1)
                continue;
            MaterialConsumption consumption = plasticMatConsumptions[i];
            double computed = area * consumption.Count;
            result.Add(new CalculatedMaterialConsumption(consumption.MaterialName, computed, consumption.MaterialType));
        }
        for (int i = 0; i < fiberMatConsumptions.Count(); i++)
        {
            if (i > fiberMatConsumptions.Count - 1)
                continue;
            MaterialConsumption consumption = fiberMatConsumptions[i];
            // Fiber is not scaled by area; its Count is reported as is.
            double computed = consumption.Count;
            result.Add(new CalculatedMaterialConsumption(consumption.MaterialName, computed,
                consumption.MaterialType));
        }
        return GroupSame(result);
    }



    /// <summary>
    /// Pairs the i-th value of each list with the i-th record of that type, sorted by
    /// ExtruderIndex. Returns empty when the source has no records, even if values are supplied.
    /// </summary>
    public IEnumerable<CalculatedMaterialConsumption> FromValues(IList<double> plasticConsumptionsMeters,
        IList<double> fiberConsumptionsMeters, PrinterModel printerModel, Source source)
    {
        if (source == null || source.MaterialConsumptions == null || source.MaterialConsumptions.Count == 0)
        {
            return Enumerable.Empty<CalculatedMaterialConsumption>();
        }

        double area = printerModel.ExtruderDiameterM * printerModel.ExtruderDiameterM * Math.PI / 4;
        List<CalculatedMaterialConsumption> result = new List<CalculatedMaterialConsumption>();
        List<MaterialConsumption> plasticMatConsumptions = (from a in source.MaterialConsumptions where a.MaterialType == MaterialType.PLASTIC orderby a.ExtruderIndex select a).ToList();
        List<MaterialConsumption> fiberMatConsumptions = (from a in source.MaterialConsumptions where a.MaterialType == MaterialType.FIBER orderby a.ExtruderIndex select a).ToList();
        for (int i = 0; i < plasticConsumptionsMeters.Count(); i++)
        {
            // Values beyond the number of matching records are dropped; when there are fewer
            // values than records, the remaining records produce nothing.
            if (i > plasticMatConsumptions.Count - 1)
                continue;
            MaterialConsumption consumption = plasticMatConsumptions[i];
            double computed = area * plasticConsumptionsMeters[i];
            result.Add(new CalculatedMaterialConsumption(consumption.MaterialName, computed, consumption.MaterialType));
        }
        for (int i = 0; i < fiberConsumptionsMeters.Count(); i++)
        {
            if (i > fiberMatConsumptions.Count - 1)
                continue;
            MaterialConsumption consumption = fiberMatConsumptions[i];
            // As in FromSource, fiber values are taken without the area factor.
            double computed = fiberConsumptionsMeters[i];
            result.Add(new CalculatedMaterialConsumption(consumption.MaterialName, computed,
                consumption.MaterialType));
        }
        return GroupSame(result);
    }

    /// <summary>
    /// Merges rows that share both name and type by summing them; for example, plastic "A" 3 and
    /// plastic "A" 5 become one row of 8. Because the method is virtual, a subclass can replace
    /// this step.
    /// </summary>
    protected virtual IEnumerable<CalculatedMaterialConsumption> GroupSame(
        IEnumerable<CalculatedMaterialConsumption> consumptions)
    {
        List<CalculatedMaterialConsumption> result = new List<CalculatedMaterialConsumption>();
        // GroupBy keeps groups in order of first appearance, so plastic rows still come before
        // fiber rows.
        IEnumerable<IGrouping<(string rawMaterialName, MaterialType materialType), CalculatedMaterialConsumption>>
            grouped = consumptions.GroupBy(a => (a.Name, a.Type));
        foreach (IGrouping<(string rawMaterialName, MaterialType materialType), CalculatedMaterialConsumption> group in grouped)
        {
            double consumed = group.Sum(a => a.Consumed);
            result.Add(new CalculatedMaterialConsumption(group.Key.rawMaterialName, consumed, group.Key.materialType));
        }
        return result;
    }
}
