/*
 * Layer entities that accept solid, micro and cellular infill angles.
 */
namespace Aura2.EntityFiller;

public interface IInfillAngles : ILayerEntity
{
    void SetInfillAngles(double solidInfillAngle, double microInfillAngle, double cellularInfillAngle);
}
