namespace Aura.Monolith.API.Contract.Requests.Printer
{
    /// <summary>
    /// Výčet, možných sloupců aplikovaní sortování na request.
    /// </summary>
    public enum PrinterSortBy
    {
        /// <summary>
        /// Seřadit podle jména tiskárny.
        /// </summary>
        BY_PRINTER_NAME,

        /// <summary>
        /// Seřadit podle modelu tiskárny.
        /// </summary>
        BY_PRINTER_MODEL,

        /// <summary>
        /// Seřadit podle statusu tiskárny.
        /// </summary>
        BY_STATUS,

        /// <summary>
        /// Seřadit podle množství jobů.
        /// </summary>
        BY_JOB_COUNT,

        /// <summary>
        /// Seřadit podle množství jobů nakles.
        /// </summary>
        BY_QUEUED_JOB_COUNT,
    }
}
