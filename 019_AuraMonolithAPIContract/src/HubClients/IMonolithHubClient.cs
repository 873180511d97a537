namespace Aura.Monolith.API.Contract.HubClients
{
    using Aura.Monolith.API.Contract.Responses;
    using Aura.Util.Hubs;
    using System.Threading.Tasks;

    /// <summary>
    /// Klient hubu obsluhujícího monolith.
    /// </summary>
    public interface IMonolithHubClient : IHubClient
    {
        /// <summary>
        /// Příjem zprávy o vytvoření nového objektu <see cref="GlobalNotification"/>.
        /// </summary>
        /// <param name="gn"> Vytvorený objekt <see cref="GlobalNotification"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreateGlobalNotification(ResponseGlobalNotification gn);

        /// <summary>
        /// Příjem zprávy o smazání nového objektu <see cref="GlobalNotification"/>.
        /// </summary>
        /// <param name="gn"> Smazaný objekt <see cref="GlobalNotification"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveDeleteGlobalNotification(ResponseGlobalNotification gn);

        /// <summary>
        /// Příjem zprávy o aktualizaci nového objektu <see cref="GlobalNotification"/>.
        /// </summary>
        /// <param name="gn"> Editovaný objekt <see cref="GlobalNotification"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateGlobalNotification(ResponseGlobalNotification gn);

        /// <summary>
        /// Příjem zprávy o updatu stavu notifikace na relevantní.
        /// </summary>
        /// <param name="gn"> Editovaný objekt <see cref="GlobalNotification"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveBecameRelevantGlobalNotification(ResponseGlobalNotification gn);
    }
}
