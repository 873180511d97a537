/*
 * Defines printer queries and answers: a single printer lookup by id, and a list of printer errors
 * tied to a company id. It also covers a per-printer summary of unacknowledged errors, and a query
 * that sends existing printer ids and gets back new printer records plus a list of ids.
 */
using System;

namespace Aura.API.Contract.Internal
{
    public class GetPrinter
    {
        public Guid PrinterId { get; }

        public GetPrinter(Guid printerId)
        {
            PrinterId = printerId;
        }
    }

    /// <summary>
    /// Every field is nullable with a public setter, so an answer can be sent with any subset
    /// filled, including none.
    /// </summary>
    public class PrinterAnswer
    {
        public Guid? Id { get; set; }
        public Guid? CompanyId { get; set; }
        public Guid? UserId { get; set; }
        public Guid? PrinterModelId { get; set; }
        public string? Name { get; set; }
        public string? SerialNumber { get; set; }
        public string? HardwareVersion { get; set; }
        public string? FirmwareVersion { get; set; }
        public string? FirmwareType { get; set; }
        public DateTime? CreationDate { get; set; }
    }
    
    public class PrinterErrorAnswer
    {
        public Guid Id { get; }
        public Guid PrinterId { get; }
        public DateTime Time { get; }
        public ErrorType Type { get; }
        public string Message { get; }
        public bool Acknowledged { get; }

        public PrinterErrorAnswer(Guid id, Guid printerId, DateTime time, ErrorType type, string message, bool acknowledged)
        {
            Id = id;
            PrinterId = printerId;
            Time = time;
            Type = type;
            Message = message;
            Acknowledged = acknowledged;
        }
    }

    /// <summary>
    /// Errors is stored exactly as passed; if it is a lazily evaluated sequence, each enumeration
    /// runs it again.
    /// </summary>
    public class PrinterErrorsAnswer
    {
        public Guid CompanyId { get; }
        public System.Collections.Generic.IEnumerable<PrinterErrorAnswer> Errors { get; }
        public PrinterErrorsAnswer(Guid companyId, System.Collections.Generic.IEnumerable<PrinterErrorAnswer> errors)
        {
            CompanyId = companyId;
            Errors = errors;
        }
    }

    public class GetPrinterErrorData
    {
        public Guid PrinterId { get; }
        public GetPrinterErrorData(Guid printerId)
        {
            PrinterId = printerId;
        }
    }

    /// <summary>
    /// LastUnacknowledgedError is nullable, so a count can be sent without an error record.
    /// </summary>
    public class PrinterErrorDataAnswer
    {
        public Guid PrinterId { get; }
        public int UnacknowledgedErrorCount { get; }
        public PrinterErrorAnswer? LastUnacknowledgedError { get; }
        public PrinterErrorDataAnswer(Guid printerId, int unacknowledgedErrorCount, PrinterErrorAnswer? lastUnacknowledgedError)
        {
            PrinterId = printerId;
            UnacknowledgedErrorCount = unacknowledgedErrorCount;
            LastUnacknowledgedError = lastUnacknowledgedError;
        }
    }

    public class GetNewPrinters
    {
        public Guid[] Exists { get; }
        public GetNewPrinters(Guid[] exists)
        {
            Exists = exists;
        }
    }
    /// <summary>
    /// Has no constructor, so both arrays are null until assigned.
    /// </summary>
    public class NewPrintersAnswer
    {
        public PrinterAnswer[]? New { get; set; }
        public Guid[]? Old { get; set; }
    }
}
