/*
 * Two material categories; PLASTIC has underlying value 0 and FIBER has 1.
 */
namespace Aura.Models.Entities.PrintData;

public enum MaterialType
{
    PLASTIC,
    FIBER,
}
