namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    /// <summary>
    /// Výčet, možných sloupců aplikovaní řazení na požadavek.
    /// </summary>
    public enum ArchieveJobSortBy
    {
        /// <summary>
        /// Seřadit podle souboru.
        /// </summary>
        BY_FILE,

        /// <summary>
        /// Seřadit podle tiskárny.
        /// </summary>
        BY_PRINTER,

        /// <summary>
        /// Seřadit podle data ukončení.
        /// </summary>
        BY_DATE_END,

        /// <summary>
        /// Seřadit podle statusu.
        /// </summary>
        BY_STATUS,
    }
}
