/*
 * Defines request and answer pairs for a printer's log configuration and its logs. The requests
 * fetch or upload the configuration, or ask for logs within an optional time range. Logs come back
 * in numbered parts, and separate notices report that logs were gathered or removed. Requests and
 * their answers are addressed by client id, while the last two notices carry a printer id instead.
 */
using System;

namespace Aura.API.Contract.Internal
{
    public class RequestPrinterLogConfiguration
    {
        public string ClientId { get; }

        public RequestPrinterLogConfiguration(string clientId)
        {
            ClientId = clientId;
        }
    }

    /// <summary>
    /// Carries no client id, unlike the other answers here, and the configuration text may be null.
    /// </summary>
    public class PrinterLogConfigurationAnswer
    {
        public string? PrinterConfig { get; }

        public PrinterLogConfigurationAnswer(string? printerConfig)
        {
            PrinterConfig = printerConfig;
        }
    }

    public class UploadPrinterLogConfiguration
    {
        public string ClientId { get; }
        public string NewConfig { get; }

        public UploadPrinterLogConfiguration(string clientId, string newConfig)
        {
            ClientId = clientId;
            NewConfig = newConfig;
        }
    }

    /// <summary>
    /// Every member is settable, and ErrorMessage may be null.
    /// </summary>
    public class UploadPrinterLogConfigurationAnswer
    {
        public string ClientId { get; set; }
        public bool Success { get; set; }
        public string? ErrorMessage { get; set; }

        public UploadPrinterLogConfigurationAnswer(string clientId, bool success, string? errorMessage)
        {
            ClientId = clientId;
            Success = success;
            ErrorMessage = errorMessage;
        }
    }

    public class GetLogs
    {
        public string ClientId { get; }
        /// <summary>
        /// Either bound may be left as null.
        /// </summary>
        public DateTime? From { get; }
        public DateTime? To { get; }

        public GetLogs(string clientId, DateTime? from, DateTime? to)
        {
            ClientId = clientId;
            From = from;
            To = to;
        }
    }

    public class GetLogsAnswer
    {
        public string ClientId { get; }
        public bool Success { get; }

        public GetLogsAnswer(string clientId, bool success)
        {
            ClientId = clientId;
            Success = success;
        }
    }

    /// <summary>
    /// Each message holds one chunk: PartNumber and TotalParts place it within the whole set, and
    /// Bytes may be null. All members stay settable.
    /// </summary>
    public class GotLogsPart
    {
        public int PartNumber { get; set; }
        public int TotalParts { get; set; }
        public byte[]? Bytes { get; set; }
        public string ClientId { get; set; }

        public GotLogsPart(int partNumber, int totalParts, byte[]? bytes, string clientId)
        {
            PartNumber = partNumber;
            TotalParts = totalParts;
            Bytes = bytes;
            ClientId = clientId;
        }
    }

    /// <summary>
    /// GotLogs and RemovedLogs each carry only a printer id.
    /// </summary>
    public class GotLogs
    {
        public Guid PrinterId { get; }

        public GotLogs(Guid printerId)
        {
            PrinterId = printerId;
        }
    }

    public class RemovedLogs
    {
        public Guid PrinterId { get; }

        public RemovedLogs(Guid printerId)
        {
            PrinterId = printerId;
        }
    }
}
