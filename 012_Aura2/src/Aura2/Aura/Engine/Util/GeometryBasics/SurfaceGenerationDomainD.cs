
// =====================================================================
// File:    SurfaceGenerationDomain.cs
// Purpose: Geometric domain of a generated Surface: the area its own
//          material may claim within the layer.
// =====================================================================

namespace Aura2.Aura.Engine.Util.GeometryBasics;

// ************************************************** / using System Start
using System.Linq;
// ************************************************** / using System End

public static class SurfaceGenerationDomainD
{
    // ================================================= Public Methods

    /// <summary>
    /// Builds the permitted domain of a Surface: own material, accepted
    /// fiber claims and ordinary walls, clipped to the complete material
    /// when there is any, minus fiber, gap and ordinary-wall coverage,
    /// other entries of the owner and, with an ownership partition,
    /// competing owners and unscheduled area.
    /// </summary>
    public static SurfaceGeometryD BuildPermittedDomain( Inputs input, GenerationContext context )
    {
        // With an ownership partition but no final ownership, the ownership comes back unchanged,
        // with no clipping to material and no subtraction of coverage or other owners.
        if (context.HasOwnershipPartition is true && context.HasFinalOwnership is false)
        {
            return input.Ownership;
        }

        SurfaceGeometryD SeamSide = Enumerable.Aggregate( [
            input.AcceptedFiberClaims,
            input.OrdinaryWallInput,
            input.Ownership
        ], SurfaceGeometryDFactory.Union );

        if (SurfaceChecks.HasPaths( input.CompleteMaterial ))
        {
            SeamSide = SurfaceGeometryDFactory.Intersection( SeamSide, input.CompleteMaterial );
        }

        // Competing owners and unscheduled area are removed only under an ownership partition;
        // otherwise an empty collection takes their place and the union ignores them.
        SurfaceGeometryD Forbidden = Enumerable.Aggregate( [
            input.FiberCoverage,
            input.GapCoverage,
            input.OrdinaryWallCoverage,
            input.OtherEntriesOfOwner,
            (context.HasOwnershipPartition is true) ? input.CompetingOwners : [],
            (context.HasOwnershipPartition is true) ? input.UnscheduledArea : []
        ], SurfaceGeometryDFactory.Union );

        return SurfaceGeometryDFactory.Difference_ProperlyBounded( SeamSide, Forbidden );
    }

    /// <summary>
    /// Builds the bounded ownership of a Surface: grown by the overlap and
    /// clipped to the permitted domain, clipped to the centerline domain,
    /// then freed from the offset wall, fiber and gap coverage.
    /// </summary>
    public static SurfaceGeometryD Build(
        Inputs input,
        GenerationContext context,
        double overlapMM,
        double halfExtrusionWidthMM,
        double arcToleranceMM,
        double cleanupDistanceMM
    )
    {
        if (SurfaceChecks.IsNullOrEmpty( input.Ownership ))
        {
            return [];
        }

        SurfaceGeometryD AllowedOwner = BuildPermittedDomain( input, context );

        // A zero or negative overlap leaves the ownership at its original size.
        if (overlapMM > 0.0)
        {
            SurfaceGeometryD Complement = SurfaceGeometryDFactory.Offset_Round(
                input.Ownership,
                overlapMM,
                arcToleranceMM,
                cleanupDistanceMM
            );

            // Growth is clipped to the permitted domain, so the overlap can never reach into
            // forbidden coverage.
            Complement = SurfaceGeometryDFactory.Intersection( Complement, AllowedOwner );

            // A with-expression copies the record, so only this method's copy carries the grown
            // ownership into the later steps.
            input = input with{ Ownership = Complement };
        }

        SurfaceGeometryD CenterlineDomain = AllowedOwner;

        // Shrinking by half the extrusion width keeps path centerlines far enough inside the
        // domain that the extruded edge stays within it. This happens only when the context has
        // both role identity and final ownership.
        if (halfExtrusionWidthMM is not 0.0
            && context.HasRoleIdentity
            && context.HasFinalOwnership
        )
        {
            CenterlineDomain = SurfaceGeometryDFactory.Offset_Round( AllowedOwner, -halfExtrusionWidthMM, arcToleranceMM );
        }

        SurfaceGeometryD RepairedOwner = SurfaceGeometryDFactory.Intersection( input.Ownership, CenterlineDomain );

        // Walls are grown by half the width minus the overlap. For example, a half width of 0.2 mm
        // and an overlap of 0.05 mm gives 0.15 mm, letting the surface reach into the walls by the
        // overlap. An overlap larger than the half width makes this offset negative, which shrinks
        // the walls.
        SurfaceGeometryD OwnershipHandled_AllowedOrdinaryWalls = SurfaceGeometryDFactory.Offset_Round(
            input.OrdinaryWallInput,
            halfExtrusionWidthMM - overlapMM,
            arcToleranceMM,
            cleanupDistanceMM
        );

        // Fiber and gap coverage are grown by the full half width, with no overlap allowance.
        SurfaceGeometryD OwnershipHandled_AllowedFibers = SurfaceGeometryDFactory.Offset_Round(
            SurfaceGeometryDFactory.Union( input.FiberCoverage, input.GapCoverage ),
            halfExtrusionWidthMM,
            arcToleranceMM,
            cleanupDistanceMM
        );

        SurfaceGeometryD ExcludedDomain = SurfaceGeometryDFactory.Union(
            OwnershipHandled_AllowedOrdinaryWalls,
            OwnershipHandled_AllowedFibers
        );

        return SurfaceGeometryDFactory.Difference_ProperlyBounded( RepairedOwner, ExcludedDomain );
    }

    // ============================================================= RECORDS

    /// <param name="HasOwnershipPartition">
    /// Whether complementary generation participates in owner
    /// exclusivity and unscheduled safety candidates.
    /// </param>
    public sealed record GenerationContext(
        bool HasOwnershipPartition,
        bool HasFinalOwnership,
        bool HasRoleIdentity
    );

    public sealed record Inputs(
        SurfaceGeometryD Ownership,
        SurfaceGeometryD CompleteMaterial,
        SurfaceGeometryD OrdinaryWallInput,
        SurfaceGeometryD OrdinaryWallCoverage,
        SurfaceGeometryD FiberCoverage,
        SurfaceGeometryD GapCoverage,
        SurfaceGeometryD AcceptedFiberClaims,
        SurfaceGeometryD UnscheduledArea,
        SurfaceGeometryD CompetingOwners,
        SurfaceGeometryD OtherEntriesOfOwner
    );
}
