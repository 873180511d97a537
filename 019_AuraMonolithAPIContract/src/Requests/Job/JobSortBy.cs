namespace Aura.Monolith.API.Contract.Requests.Job
{
    /// <summary>
    /// Výčet, možných sloupců aplikovaní sortování na request.
    /// </summary>
    public enum JobSortBy
    {
        /// <summary>
        /// Seřadit podle autora.
        /// </summary>
        BY_AUTHOR,

        /// <summary>
        /// Seřadit podle objednavky.
        /// </summary>
        BY_ORDER,

        /// <summary>
        /// Seřadit podle data vytvoření.
        /// </summary>
        BY_DATE,

        /// <summary>
        /// Seřadit podle data vytvoření soubouru.
        /// </summary>
        BY_CREATION_DATE,

        /// <summary>
        /// Seřadit podle souboru.
        /// </summary>
        BY_FILE,


        /// <summary>
        /// Seřadit podle tisárny.
        /// </summary>
        BY_PRINTER,

        /// <summary>
        /// Seřadit podle progresu.
        /// </summary>
        BY_PROGRESS,
    }
}
