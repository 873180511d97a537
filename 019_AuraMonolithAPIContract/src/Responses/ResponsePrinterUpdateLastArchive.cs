/*
 * Pairs a printer identifier with an archive identifier, and neither can be null or changed later.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterUpdateLastArchive
{
    public Guid Id { get; }
    public Guid ArchiveId { get; }

    public ResponsePrinterUpdateLastArchive(Guid id, Guid archiveId)
    {
        Id = id;
        ArchiveId = archiveId;
    }
}
