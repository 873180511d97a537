/*
 * Builds the names of the message queues used between services. Most names join a first service
 * code, a topic and a last service code with dots, and the property name spells the same parts, so
 * CConnectionMQ is Connector.Connection.MQ. A second group has only a topic and a service, such as
 * CheckPrinterC, which is CheckPrinter.Connector. GetUriMassTransit turns any of these names into
 * a queue: address for MassTransit, so both ends of a queue must use the same property to meet.
 */
using System;

namespace Aura.Util;

/// <summary>
/// Service codes used as the first and last parts of queue names; the letters in Queues property
/// names refer to these fields, e.g. C is "Connector" and MQ is "MQ".
/// </summary>
internal static class QueuesServices
{
    public static readonly string A = "Aura";

    public static readonly string I = "Identity";

    public static readonly string M = "Monolith";

    public static readonly string C = "Connector";
    
    public static readonly string B = "Billing";

    public static readonly string MQ = "MQ";
}

/// <summary>
/// Topic names forming the middle part. Most equal their field name, but JobStatus is
/// PrintJobStatus, JobProgress is PrintJobProgress and NewCompanies is UserIds, so for those the
/// queue string differs from what the property name suggests; changing a value here renames every
/// queue built from it.
/// </summary>
internal static class QueuesTopics
{
    public static readonly string SaveSlicingResult = "SaveSlicingResult";

    public static readonly string Company = "Company";

    public static readonly string User = "User";

    public static readonly string Connection = "Connection";

    public static readonly string SetLongPass = "SetLongPass";

    public static readonly string Data = "Data";

    public static readonly string Printer = "Printer";

    public static readonly string PrinterStatus = "PrinterStatus";

    public static readonly string JobInvoke = "JobInvoke";

    public static readonly string JobInvokeResult = "JobInvokeResult";

    public static readonly string JobStart = "JobStart";

    public static readonly string JobStartFileTransferProgress = "JobStartFileTransferProgress";

    public static readonly string JobState = "JobState";

    public static readonly string JobStatus = "PrintJobStatus";

    public static readonly string JobProgress = "PrintJobProgress";

    public static readonly string File = "File";

    public static readonly string Telemetry = "Telemetry";

    public static readonly string Error = "Error";

    public static readonly string RawCommand = "RawCommand";

    public static readonly string Raw = "Raw";

    public static readonly string NewUsers = "NewUsers";

    public static readonly string NewCompanies = "UserIds";

    public static readonly string CheckPrinter = "CheckPrinter";

    public static readonly string GetPrinter = "GetPrinter";

    public static readonly string GetNewPrinters = "GetNewPrinters";

    public static readonly string GetPrinterData = "GetPrinterData";

    public static readonly string RequestLogConfiguration = "RequestLogConfiguration";

    public static readonly string UploadLogConfiguration = "UploadLogConfiguration";

    public static readonly string GetPrinterErrorData = "GetPrinterErrorData";

    public static readonly string PrinterErrorData = "PrinterErrorData";

    public static readonly string GetLogs = "GetLogs";

    public static readonly string GotLogsPart = "GotLogsPart";

    public static readonly string GotLogs = "GotLogs";

    public static readonly string RemovedLogs = "RemovedLogs";
}

/// <summary>
/// Every name is recomputed from the constants on each access; none is cached, and each property
/// yields the same string every time.
/// </summary>
public class Queues
{
    /// <summary>
    /// Separator placed between the parts of every queue name built below.
    /// </summary>
    private const string DELIMETER = ".";

    /// <summary>
    /// Yields Aura.SaveSlicingResult.Monolith.
    /// </summary>
    public static string ASaveSlicingResultM => $"{QueuesServices.A}{DELIMETER}{QueuesTopics.SaveSlicingResult}{DELIMETER}{QueuesServices.M}";

    // Connections
    public static string CConnectionMQ => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.Connection}{DELIMETER}{QueuesServices.MQ}";

    public static string MQConnectionC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.Connection}{DELIMETER}{QueuesServices.C}";

    public static string CConnectionM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.Connection}{DELIMETER}{QueuesServices.M}";

    public static string CLongPassMQ => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.SetLongPass}{DELIMETER}{QueuesServices.MQ}";

    // Data
    public static string MDataC => $"{QueuesServices.M}{DELIMETER}{QueuesTopics.Data}{DELIMETER}{QueuesServices.C}";

    public static string CDataMQ => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.Data}{DELIMETER}{QueuesServices.MQ}";

    // File
    public static string MFileC => $"{QueuesServices.M}{DELIMETER}{QueuesTopics.File}{DELIMETER}{QueuesServices.C}";

    public static string CFileMQ => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.File}{DELIMETER}{QueuesServices.MQ}";

    public static string MQFileC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.File}{DELIMETER}{QueuesServices.C}";

    // Printer
    public static string MQPrinterStatusC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.PrinterStatus}{DELIMETER}{QueuesServices.C}";

    public static string CPrinterStatusM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.PrinterStatus}{DELIMETER}{QueuesServices.M}";

    /// <summary>
    /// Has only two parts: Connector.Error.
    /// </summary>
    public static string CError => QueuesServices.C + DELIMETER + QueuesTopics.Error;

    /// <summary>
    /// Ends with the Error topic rather than a service code, giving
    /// Connector.PrinterErrorData.Error.
    /// </summary>
    public static string CPrinterErrorData => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.PrinterErrorData}{DELIMETER}{QueuesTopics.Error}";
    
    // Job
    public static string MJobInvokeC => $"{QueuesServices.M}{DELIMETER}{QueuesTopics.JobInvoke}{DELIMETER}{QueuesServices.C}";

    public static string CJobInvokeM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobInvoke}{DELIMETER}{QueuesServices.M}";

    public static string CJobInvokeMQ => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobInvoke}{DELIMETER}{QueuesServices.MQ}";

    public static string MQJobInvokeC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.JobInvoke}{DELIMETER}{QueuesServices.C}";

    public static string MQJobInvokeResultC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.JobInvokeResult}{DELIMETER}{QueuesServices.C}";

    /// <summary>
    /// Built from the JobInvokeResult topic, giving Connector.JobInvokeResult.Monolith.
    /// </summary>
    public static string CJobInvokedDecisionM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobInvokeResult}{DELIMETER}{QueuesServices.M}";

    public static string MQJobStartC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.JobStart}{DELIMETER}{QueuesServices.C}";

    public static string CJobStartM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobStart}{DELIMETER}{QueuesServices.M}";

    public static string MJobStartC => $"{QueuesServices.M}{DELIMETER}{QueuesTopics.JobStart}{DELIMETER}{QueuesServices.C}";

    public static string CJobStartMQ => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobStart}{DELIMETER}{QueuesServices.MQ}";

    public static string MQJobStartFileTransferProgressC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.JobStartFileTransferProgress}{DELIMETER}{QueuesServices.C}";

    public static string CJobStartFileTransferProgressM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobStartFileTransferProgress}{DELIMETER}{QueuesServices.M}";

    public static string CJobStateM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobState}{DELIMETER}{QueuesServices.M}";

    public static string MQJobStateC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.JobState}{DELIMETER}{QueuesServices.C}";

    public static string MJobStateC => $"{QueuesServices.M}{DELIMETER}{QueuesTopics.JobState}{DELIMETER}{QueuesServices.C}";

    public static string CJobStateMQ => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobState}{DELIMETER}{QueuesServices.MQ}";

    /// <summary>
    /// Uses the JobProgress topic, whose value is PrintJobProgress, so this is
    /// MQ.PrintJobProgress.Connector.
    /// </summary>
    public static string MQProgressC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.JobProgress}{DELIMETER}{QueuesServices.C}";

    public static string CProgressM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobProgress}{DELIMETER}{QueuesServices.M}";

    /// <summary>
    /// Gives MQ.PrintJobStatus.Connector, since the JobStatus topic is PrintJobStatus.
    /// </summary>
    public static string MQJobStatusC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.JobStatus}{DELIMETER}{QueuesServices.C}";

    public static string CJobStatusM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.JobStatus}{DELIMETER}{QueuesServices.M}";
    
    public static string MQErrorC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.Error}{DELIMETER}{QueuesServices.C}";

    // raw
    public static string CRawCommandMQ => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.RawCommand}{DELIMETER}{QueuesServices.MQ}";

    /// <summary>
    /// Starts with the Monolith code, not MQ, so the value is Monolith.Raw.Connector.
    /// </summary>
    public static string MQRawC => $"{QueuesServices.M}{DELIMETER}{QueuesTopics.Raw}{DELIMETER}{QueuesServices.C}";

    // user
    public static string ICompanyM => $"{QueuesServices.I}{DELIMETER}{QueuesTopics.Company}{DELIMETER}{QueuesServices.M}";

    public static string ICompanyC => $"{QueuesServices.I}{DELIMETER}{QueuesTopics.Company}{DELIMETER}{QueuesServices.C}";
    
    public static string ICompanyB => $"{QueuesServices.I}{DELIMETER}{QueuesTopics.Company}{DELIMETER}{QueuesServices.B}";

    public static string IUserM => $"{QueuesServices.I}{DELIMETER}{QueuesTopics.User}{DELIMETER}{QueuesServices.M}";

    public static string IUserC => $"{QueuesServices.I}{DELIMETER}{QueuesTopics.User}{DELIMETER}{QueuesServices.C}";

    public static string IUserB => $"{QueuesServices.I}{DELIMETER}{QueuesTopics.User}{DELIMETER}{QueuesServices.B}";

    //Printer
    public static string MPrinterC => $"{QueuesServices.M}{DELIMETER}{QueuesTopics.Printer}{DELIMETER}{QueuesServices.C}";

    public static string MQTelemetryC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.Telemetry}{DELIMETER}{QueuesServices.C}";

    /// <summary>
    /// Topic and service only: GetLogs.MQ.
    /// </summary>
    public static string GetLogsMQ => QueuesTopics.GetLogs + DELIMETER + QueuesServices.MQ;

    public static string MQGotLogsPartC => $"{QueuesServices.MQ}{DELIMETER}{QueuesTopics.GotLogsPart}{DELIMETER}{QueuesServices.C}";

    public static string CGotLogsM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.GotLogs}{DELIMETER}{QueuesServices.M}";

    public static string CRemovedLogsM => $"{QueuesServices.C}{DELIMETER}{QueuesTopics.RemovedLogs}{DELIMETER}{QueuesServices.M}";


    //--------------------//
    public static string NewUsersI => QueuesTopics.NewUsers + DELIMETER + QueuesServices.I;

    /// <summary>
    /// The NewCompanies topic is UserIds, so this gives UserIds.Identity.
    /// </summary>
    public static string NewCompaniesI => QueuesTopics.NewCompanies + DELIMETER + QueuesServices.I;

    public static string CheckPrinterC => QueuesTopics.CheckPrinter + DELIMETER + QueuesServices.C;

    /// <summary>
    /// Shares the RawCommand topic with CRawCommandMQ but has no leading service, giving
    /// RawCommand.MQ.
    /// </summary>
    public static string RawCommandMQ => QueuesTopics.RawCommand + DELIMETER + QueuesServices.MQ;

    public static string GetPrinterM => QueuesTopics.GetPrinter + DELIMETER + QueuesServices.M;

    public static string GetNewPrintersM => QueuesTopics.GetNewPrinters + DELIMETER + QueuesServices.M;

    public static string GetPrinterDataC =>
        QueuesTopics.GetPrinterData + DELIMETER + QueuesServices.C;
    
    public static string GetPrinterErrorDataC =>
        QueuesTopics.GetPrinterErrorData + DELIMETER + QueuesServices.C;

    /// <summary>
    /// Same topic as GetPrinterDataC but ends with MQ: GetPrinterData.MQ.
    /// </summary>
    public static string GetPrinterDataMQ =>
        QueuesTopics.GetPrinterData + DELIMETER + QueuesServices.MQ;

    public static string RequestPrinterLogConfigurationMQ => QueuesTopics.RequestLogConfiguration + DELIMETER + QueuesServices.MQ;

    public static string UploadPrinterLogConfigurationMQ => QueuesTopics.UploadLogConfiguration + DELIMETER + QueuesServices.MQ;

    /// <summary>
    /// Prefixes the name with the queue: scheme MassTransit uses for short endpoint addresses, e.g.
    /// CFileMQ gives queue:Connector.File.MQ; the name must be text valid inside a URI or the Uri
    /// constructor throws.
    /// </summary>
    public static Uri GetUriMassTransit(string queue)
    {
        return new Uri("queue:" + queue);
    }

}
