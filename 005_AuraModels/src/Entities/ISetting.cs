/*
 * Contract that requires implementers to expose only a Guid identifier.
 */
namespace Aura.Models.Entities;

public interface ISetting
{
    Guid Id { get; }
}
