/*
 * Contract for turning a JobArchieve entity into a ResponseJobArchieve.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IJobArchieveMapper
{
    ResponseJobArchieve Map(JobArchieve jobArchieve);
}
