namespace Aura.Monolith.API.Contract.Requests.Source
{
    /// <summary>
    /// Výčet, možných sloupců aplikovaní sortování na request.
    /// </summary>
    public enum SourceSortBy
    {
        /// <summary>
        /// Seřadit podle souboru.
        /// </summary>
        BY_FILENAME,

        /// <summary>
        /// Seřadit podle autora.
        /// </summary>
        BY_AUTHOR,

        /// <summary>
        /// Seřadit podle skupiny.
        /// </summary>
        BY_GROUP,

        /// <summary>
        /// Seřadit podle datumu.
        /// </summary>
        BY_DATE,

        /// <summary>
        /// Seřadit podle velikosti.
        /// </summary>
        BY_CODE_SIZE,

        /// <summary>
        /// Seřadit podlez počtu tisků.
        /// </summary>
        BY_PRINT_COUNT,

        /// <summary>
        /// Seřadit podle data vytvoření.
        /// </summary>
        BY_CREATED_DATE,
    }
}
