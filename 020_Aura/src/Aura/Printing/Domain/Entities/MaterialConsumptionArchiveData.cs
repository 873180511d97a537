/*
 * Record of one material consumed by an archived job. Its last property keeps the lowercase name
 * materialType.
 */
using System;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public record MaterialConsumptionArchiveData(Guid JobArchiveId, string MaterialName, double Consumed, MaterialType materialType);
