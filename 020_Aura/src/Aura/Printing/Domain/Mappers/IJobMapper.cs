/*
 * Contract for turning a Job entity into a ResponseJob.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IJobMapper
{
    ResponseJob Map(Job job);
}
