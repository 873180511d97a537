namespace Aura.Monolith.API.Contract.HubClients
{
    using Responses;
    using Util.Hubs;
    using System.Threading.Tasks;

    /// <summary>
    /// Klient hubu opbsluhujícího tisky.
    /// </summary>
    public interface IPrintingHubClient : IHubClient
    {
        /// <summary>
        /// Příjem zprávy o vytvoření nového objektu <see cref="Printer"/>.
        /// </summary>
        /// <param name="printer"> Vytvořený objekt <see cref="Printer"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreatePrinter(ResponsePrinter printer);

        /// <summary>
        /// Příjem zprávy o smazání objektu <see cref="Printer"/>.
        /// </summary>
        /// <param name="printer"> Smazaný objekt <see cref="Printer"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveDeletePrinter(ResponsePrinterId printer);

        /// <summary>
        /// Příjem zprávy o updatu objektu <see cref="Printer"/>.
        /// </summary>
        /// <param name="printer"> Editovaný objekt <see cref="Printer"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdatePrinter(ResponsePrinter printer);

        /// <summary>
        /// Příjem zprávy o aktualizaci stavu tiskárny.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdatePrinterStatus(ResponsePrinterStatus response);

        /// <summary>
        /// Příjem zprávy o aktualizaci <see cref="Printer.ErrorCount"/>.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdatePrinterErrorCount(ResponsePrinterUpdateErrorCount response);

        /// <summary>
        /// Příjem zprávy o aktualizaci <see cref="Printer.LastError"/>.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdatePrinterLastError(ResponsePrinterUpdateLastError response);

        /// <summary>
        /// Příjem zprávy o aktualizaci <see cref="Printer.LastArchive"/>.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdatePrinterLastArchive(ResponsePrinterUpdateLastArchive response);

        /// <summary>
        /// Příjem zprávy o aktualizaci <see cref="Printer.IdCurrentJob"/>.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdatePrinterCurrentJob(ResponsePrinterUpdateCurrentJob response);

        /// <summary>
        /// Příjem zprávy o vytvoření nového objektu <see cref="Job"/>.
        /// </summary>
        /// <param name="job"> Vytvořený objekt <see cref="Job"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreateJob(ResponseJob job);

        /// <summary>
        /// Příjem zprávy o smazání nového objektu <see cref="Job"/>.
        /// </summary>
        /// <param name="job"> Smazaný objekt <see cref="Job"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveDeleteJob(ResponseJob job);

        /// <summary>
        /// Příjem zprávy o aktualizaci nového objektu <see cref="Job"/>.
        /// </summary>
        /// <param name="job"> Editovaný objekt <see cref="Job"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateJob(ResponseJob job);

        /// <summary>
        /// Příjem zprávy o aktualizaci stavu úlohy.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateJobStatus(ResponseJobStatus response);

        /// <summary>
        /// Příjem zprávy o aktualizaci progresu úlohy.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateJobProgress(ResponseJobProgress response);

        /// <summary>
        /// Příjem zprávy o aktualizaci progresu přenosu souboru úlohy.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateJobStartFileTransferProgress(ResponseJobStartFileTransferProgress response);

        /// <summary>
        /// Příjem zprávy o aktualizaci času startu úlohy.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateJobStartTime(ResponseJob response);

        /// <summary>
        /// Příjem zprávy o aktualizaci záznamu o předání jobu do tisku.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateJobInvoked(ResponseJobInvoked response);

        /// <summary>
        /// Příjem zprávy o aktualizaci <see cref="Job.ErrorCount"/>.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateJobErrorCount(ResponseJobUpdateErrorCount response);

        /// <summary>
        /// Příjem zprávy o aktualizaci <see cref="Job.LastError"/>.
        /// </summary>
        /// <param name="response">Data odpovědi.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateJobLastError(ResponseJobUpdateLastError response);

        /// <summary>
        /// Příjem zprávy o vytvoření nového objektu <see cref="JobArchive"/>.
        /// </summary>
        /// <param name="jobArchieve"> Vytvořený objekt <see cref="JobArchive"/>  .</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreateJobArchieve(ResponseJobArchieve jobArchieve);

        /// <summary>
        /// Příjem zprávy o vytvoření zdrojového souboru.
        /// </summary>
        /// <param name="source">Zdrojový soubor.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreateSource(ResponseSource source);

        /// <summary>
        /// Příjem zprávy o smazání zdrojového souboru.
        /// </summary>
        /// <param name="source">Zdrojový soubor.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveDeleteSource(ResponseSource source);

        /// <summary>
        /// Příjem zprávy o úpravě zdrojového souboru.
        /// </summary>
        /// <param name="source">Zdrojový soubor.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateSource(ResponseSource source);

        /// <summary>
        /// Příjem zprávy o vytvoření skupiny zdrojových souboru.
        /// </summary>
        /// <param name="sourceGroup">Skupina zdrojových souborů.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreateSourceGroup(ResponseSourceGroup sourceGroup);

        /// <summary>
        /// Příjem zprávy o smazání skupiny zdrojových souborů.
        /// </summary>
        /// <param name="sourceGroup">Skupina zdrojových souborů.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveDeleteSourceGroup(ResponseSourceGroup sourceGroup);

        /// <summary>
        /// Příjem zprávy o úpravě skupiny zdrojových souborů.
        /// </summary>
        /// <param name="sourceGroup">Skupina zdrojových souborů.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateSourceGroup(ResponseSourceGroup sourceGroup);

        /// <summary>
        /// Přijme zprávu o vytvoření statistiky uživatele.
        /// </summary>
        /// <param name="userStat">Statistika uživatele.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreateUserStat(ResponseUserStat userStat);

        /// <summary>
        /// Přijme zprávu o editaci statistiky uživatele.
        /// </summary>
        /// <param name="userStat">Statistika uživatele.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateUserStat(ResponseUserStat userStat);

        /// <summary>
        /// Přijme zprávu o smazání statistiky uživatele.
        /// </summary>
        /// <param name="userStat">Statistika uživatele.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveDeleteUserStat(ResponseUserStat userStat);

        /// <summary>
        /// Přijme zprávu o vytvoření statistiky společnosti.
        /// </summary>
        /// <param name="companyStat">Statistika společnosti.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreateCompanyStat(ResponseCompanyStat companyStat);

        /// <summary>
        /// Přijme zprávu o editaci statistiky společnosti.
        /// </summary>
        /// <param name="companyStat">Statistika společnosti.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdateCompanyStat(ResponseCompanyStat companyStat);

        /// <summary>
        /// Přijme zprávu o smazání statistiky společnosti.
        /// </summary>
        /// <param name="companyStat">Statistika společnosti.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveDeleteCompanyStat(ResponseCompanyStat companyStat);

        /// <summary>
        /// Přijme zprávu o vytvoření statistiky tiskárny.
        /// </summary>
        /// <param name="printerStat">Statistika tiskárny.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveCreatePrinterStat(ResponsePrinterStat printerStat);

        /// <summary>
        /// Přijme zprávu o editaci statistiky tiskárny.
        /// </summary>
        /// <param name="printerStat">Statistika tiskárny.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveUpdatePrinterStat(ResponsePrinterStat printerStat);

        /// <summary>
        /// Přijme zprávu o smazání statistiky tiskárny.
        /// </summary>
        /// <param name="printerStat">Statistika tiskárny.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveDeletePrinterStat(ResponsePrinterStat printerStat);

        /// <summary>
        /// Přijme zprávu o vytvoření statistiky spotřeby materiálu společnosti.
        /// </summary>
        /// <param name="stat">Statistika spotřeby materiálu společnosti.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveMaterialConsumptionCompanyStatCreate(ResponseMaterialConsumptionCompanyStat stat);

        /// <summary>
        /// Přijme zprávu o editaci statistiky spotřeby materiálu společnosti.
        /// </summary>
        /// <param name="stat">Statistika spotřeby materiálu společnosti.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveMaterialConsumptionCompanyStatUpdate(ResponseMaterialConsumptionCompanyStat stat);

        /// <summary>
        /// Přijme zprávu o smazání statistiky spotřeby materiálu společnosti.
        /// </summary>
        /// <param name="stat">Statistika spotřeby materiálu společnosti.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveMaterialConsumptionCompanyStatDelete(ResponseMaterialConsumptionCompanyStat stat);

        /// <summary>
        /// Přijme zprávu o vytvoření statistiky spotřeby materiálu tiskárny.
        /// </summary>
        /// <param name="stat">Statistika spotřeby materiálu tiskárny.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveMaterialConsumptionPrinterStatCreate(ResponseMaterialConsumptionPrinterStat stat);

        /// <summary>
        /// Přijme zprávu o editaci statistiky spotřeby materiálu tiskárny.
        /// </summary>
        /// <param name="stat">Statistika spotřeby materiálu tiskárny.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveMaterialConsumptionPrinterStatUpdate(ResponseMaterialConsumptionPrinterStat stat);

        /// <summary>
        /// Přijme zprávu o smazání statistiky spotřeby materiálu tiskárny.
        /// </summary>
        /// <param name="stat">Statistika spotřeby materiálu tiskárny.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveMaterialConsumptionPrinterStatDelete(ResponseMaterialConsumptionPrinterStat stat);

        /// <summary>
        /// Přijme zprávu o vytvoření statistiky používání tiskáren podle týdenního dne.
        /// </summary>
        /// <param name="stat">Statistika používání tiskáren podle týdenního dne.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveTotalPrintTimeByWeekDayCompanyStatCreate(ResponseTotalPrintTimeByWeekDayCompanyStat stat);

        /// <summary>
        /// Přijme zprávu o editaci statistiky používání tiskáren podle týdenního dne.
        /// </summary>
        /// <param name="stat">Statistika používání tiskáren podle týdenního dne.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveTotalPrintTimeByWeekDayCompanyStatUpdate(ResponseTotalPrintTimeByWeekDayCompanyStat stat);

        /// <summary>
        /// Přijme zprávu o smazání statistiky používání tiskáren podle týdenního dne.
        /// </summary>
        /// <param name="stat">Statistika používání tiskáren podle týdenního dne.</param>
        /// <returns>Asynchonní úloha.</returns>
        Task ReceiveTotalPrintTimeByWeekDayCompanyStatDelete(ResponseTotalPrintTimeByWeekDayCompanyStat stat);
    }
}
