/*
 * Material consumption payloads at three levels: single consumption records, archive totals per
 * material and type, and company and printer statistics split into week, month, year and whole
 * periods. Each level has a plural wrapper that holds a sequence. The archive classes have public
 * setters on every property, while the others are fixed at construction. Wrappers keep the passed
 * sequence by reference, and no constructor validates its input.
 */
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Responses
{
    public class ResponseMaterialConsumption
    {
        public Guid Id { get; }
        public string MaterialName { get; }
        /// <summary>
        /// ExtruderIndex is typed as string, so ordering and equality on it follow text rules; for
        /// example "10" sorts before "2" in an ordinal comparison.
        /// </summary>
        public string ExtruderIndex { get; }
        public double Count { get; }
        public MaterialType MaterialType { get; }

        public ResponseMaterialConsumption(
            Guid id,
            string materialName,
            string extruderIndex,
            double count,
            MaterialType materialType)
        {
            Id = id;
            MaterialName = materialName;
            ExtruderIndex = extruderIndex;
            Count = count;
            MaterialType = materialType;
        }
    }
    /// <summary>
    /// Every property here has a setter, so material name, type and consumed amount can all be
    /// changed after construction.
    /// </summary>
    public class ResponseMaterialConsumptionArchive
    {
        public string MaterialName { get; set; }
        public MaterialType MaterialType { get; set; }
        public double Consumed { get; set; }

        public ResponseMaterialConsumptionArchive(string materialName, MaterialType materialType, double consumed)
        {
            MaterialName = materialName;
            MaterialType = materialType;
            Consumed = consumed;
        }
    }

    public class ResponseMaterialConsumptionArchives
    {
        /// <summary>
        /// This wrapper's sequence has a setter and can be replaced after construction, unlike the
        /// get-only Stats of the two stat wrappers below.
        /// </summary>
        public IEnumerable<ResponseMaterialConsumptionArchive> MaterialConsumptionArchives { get; set; }

        public ResponseMaterialConsumptionArchives(IEnumerable<ResponseMaterialConsumptionArchive> materialConsumptionArchives)
        {
            MaterialConsumptionArchives = materialConsumptionArchives;
        }
    }

    public class ResponseMaterialConsumptionCompanyStat
    {
        public Guid Id { get; }
        public Guid CompanyId { get; }
        public string MaterialName { get; }
        public MaterialType MaterialType { get; }
        public double ConsumedWeek { get; }
        public double ConsumedMonth { get; }
        public double ConsumedYear { get; }
        public double ConsumedWhole { get; }

        /// <summary>
        /// The four period totals are passed positionally as doubles, and the constructor does not
        /// check that week, month, year and whole are in increasing order. Swapped arguments
        /// therefore compile and go unnoticed.
        /// </summary>
        public ResponseMaterialConsumptionCompanyStat(
            Guid id,
            Guid companyId,
            string materialName, 
            MaterialType materialType,
            double consumedWeek,
            double consumedMonth,
            double consumedYear, 
            double consumedWhole)
        {
            Id = id;
            CompanyId = companyId;
            MaterialName = materialName;
            MaterialType = materialType;
            ConsumedWeek = consumedWeek;
            ConsumedMonth = consumedMonth;
            ConsumedYear = consumedYear;
            ConsumedWhole = consumedWhole;
        }
    }

    public class ResponseMaterialConsumptionCompanyStats
    {
        public IEnumerable<ResponseMaterialConsumptionCompanyStat> Stats { get; }

        public ResponseMaterialConsumptionCompanyStats(IEnumerable<ResponseMaterialConsumptionCompanyStat> stats)
        {
            Stats = stats;
        }
    }

    public class ResponseMaterialConsumptionPrinterStat
    {
        public Guid Id { get; }
        public Guid PrinterId { get; }
        public Guid CompanyId { get; }
        public string MaterialName { get; }
        public MaterialType MaterialType { get; }
        public double ConsumedWeek { get; }
        public double ConsumedMonth { get; }
        public double ConsumedYear { get; }
        public double ConsumedWhole { get; }

        /// <summary>
        /// The parameter order is printerId then companyId, even though the body assigns CompanyId
        /// first. Both are Guids, so swapping them at a call site compiles and silently exchanges
        /// the two ids.
        /// </summary>
        public ResponseMaterialConsumptionPrinterStat(
            Guid id,
            Guid printerId,
            Guid companyId,
            string materialName,
            MaterialType materialType,
            double consumedWeek,
            double consumedMonth,
            double consumedYear,
            double consumedWhole)
        {
            Id = id;
            CompanyId = companyId;
            PrinterId = printerId;
            MaterialName = materialName;
            MaterialType = materialType;
            ConsumedWeek = consumedWeek;
            ConsumedMonth = consumedMonth;
            ConsumedYear = consumedYear;
            ConsumedWhole = consumedWhole;
        }
    }

    public class ResponseMaterialConsumptionPrinterStats
    {
        public IEnumerable<ResponseMaterialConsumptionPrinterStat> Stats { get; }

        public ResponseMaterialConsumptionPrinterStats(IEnumerable<ResponseMaterialConsumptionPrinterStat> stats)
        {
            Stats = stats;
        }
    }
}
