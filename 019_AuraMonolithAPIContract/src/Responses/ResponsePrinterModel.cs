/*
 * Pairs a printer model's identifier with its name, both fixed once constructed.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterModel
{
    public Guid Id { get; }
    public string Name { get; }

    public ResponsePrinterModel(Guid id, string name)
    {
        Id = id;
        Name = name;
    }
}
