/*
 * Defines lifecycle events for printers: creation, update and deletion. The created and updated
 * events share the same identity fields, set in the constructor, plus optional serial, hardware
 * and firmware details given through init setters. Only the creation event records a date.
 */
using System;

namespace Aura.API.Contract.Internal
{
    /// <summary>
    /// Represents an event triggered when a new printer is created.
    /// </summary>
    public class PrinterCreated
    {
        public Guid Id { get; }
        public Guid CompanyId { get; }
        public Guid UserId { get; }
        public Guid PrinterModelId { get; }
        public string Name { get; }
        /// <summary>
        /// These init-only details are null unless set in an object initializer alongside the
        /// constructor call.
        /// </summary>
        public string? SerialNumber { get; init; }
        public string? HardwareVersion { get; init; }
        public string? FirmwareVersion { get; init; }
        public string? FirmwareType { get; init; }
        
        public DateTime CreationDate { get; }
        
        public PrinterCreated(Guid id, Guid companyId, Guid userId, Guid printerModelId, string name, DateTime creationDate)
        {
            Id = id;
            CompanyId = companyId;
            UserId = userId;
            PrinterModelId = printerModelId;
            Name = name;
            CreationDate = creationDate;
        }
    }

    /// <summary>
    /// Mirrors PrinterCreated without CreationDate.
    /// </summary>
    public class PrinterUpdated
    {
        public Guid Id { get; }
        public Guid CompanyId { get; }
        public Guid UserId { get; }
        public Guid PrinterModelId { get; }
        public string Name { get; }
        public string? SerialNumber { get; init; }
        public string? HardwareVersion { get; init; }
        public string? FirmwareVersion { get; init; }
        public string? FirmwareType { get; init; }

        public PrinterUpdated(Guid id, Guid companyId, Guid userId, Guid printerModelId, string name)
        {
            Id = id;
            CompanyId = companyId;
            UserId = userId;
            PrinterModelId = printerModelId;
            Name = name;
        }
    }

    /// <summary>
    /// Deletion carries only the printer id.
    /// </summary>
    public class PrinterDeleted
    {
        public Guid Id { get; }

        public PrinterDeleted(Guid id)
        {
            Id = id;
        }
    }
}
