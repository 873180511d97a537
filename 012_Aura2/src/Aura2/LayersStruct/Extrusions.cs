using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Classifies extrusion roles into wall, infill, solid, top surface and bridge groups, and
    /// converts roles to and from text.
    /// </summary>
    public static class ExtrusionRoleExtensions
    {
        /// <summary>
        /// Check if this extrusion role is a perimeter
        /// </summary>
        public static bool IsPerimeter(this ExtrusionRole role)
        {
            return role == ExtrusionRole.Perimeter ||
                   role == ExtrusionRole.ExternalPerimeter ||
                   role == ExtrusionRole.OverhangPerimeter;
        }

        /// <summary>
        /// Check if this extrusion role is any type of infill
        /// </summary>
        public static bool IsInfill(this ExtrusionRole role)
        {
            // BottomSurface, Ironing and FloatingVerticalShell count as infill here, while GapFill
            // does not.
            return role == ExtrusionRole.InternalInfill ||
                   role == ExtrusionRole.SolidInfill ||
                   role == ExtrusionRole.TopSolidInfill ||
                   role == ExtrusionRole.BottomSurface ||
                   role == ExtrusionRole.BridgeInfill ||
                   role == ExtrusionRole.Ironing ||
                   role == ExtrusionRole.FloatingVerticalShell;
        }

        /// <summary>
        /// Check if this extrusion role is a top surface
        /// </summary>
        public static bool IsTopSurface(this ExtrusionRole role)
        {
            // Only TopSolidInfill is a top surface; Ironing, although it runs on top layers,
            // returns false.
            return role == ExtrusionRole.TopSolidInfill;
        }

        /// <summary>
        /// Check if this extrusion role is a solid infill
        /// </summary>
        public static bool IsSolidInfill(this ExtrusionRole role)
        {
            // Every solid role is also an infill role, so IsSolidInfill implies IsInfill;
            // InternalInfill is the only infill role that is not solid. Keep the two lists in step
            // when adding a role.
            return role == ExtrusionRole.SolidInfill ||
                   role == ExtrusionRole.TopSolidInfill ||
                   role == ExtrusionRole.BottomSurface ||
                   role == ExtrusionRole.BridgeInfill ||
                   role == ExtrusionRole.Ironing ||
                   role == ExtrusionRole.FloatingVerticalShell;
        }

        /// <summary>
        /// Check if this extrusion role is a bridge
        /// </summary>
        public static bool IsBridge(this ExtrusionRole role)
        {
            // OverhangPerimeter counts both as a bridge and as a perimeter, so callers that test
            // IsPerimeter before IsBridge will treat it as a wall.
            return role == ExtrusionRole.BridgeInfill ||
                   role == ExtrusionRole.OverhangPerimeter;
        }

        /// <summary>
        /// Get display string for extrusion role
        /// </summary>
        public static string ToDisplayString(this ExtrusionRole role)
        {
            switch (role)
            {
                case ExtrusionRole.None: return "None";
                case ExtrusionRole.Perimeter: return "Perimeter";
                case ExtrusionRole.ExternalPerimeter: return "External Perimeter";
                case ExtrusionRole.OverhangPerimeter: return "Overhang Perimeter";
                case ExtrusionRole.InternalInfill: return "Infill";
                case ExtrusionRole.FloatingVerticalShell: return "Floating Vertical Shell";
                case ExtrusionRole.SolidInfill: return "Solid Infill";
                case ExtrusionRole.TopSolidInfill: return "Top Surface";
                case ExtrusionRole.BottomSurface: return "Bottom Surface";
                case ExtrusionRole.Ironing: return "Ironing";
                case ExtrusionRole.BridgeInfill: return "Bridge Infill";
                case ExtrusionRole.GapFill: return "Gap fill";
                case ExtrusionRole.Skirt: return "Skirt";
                case ExtrusionRole.Brim: return "Brim";
                case ExtrusionRole.SupportMaterial: return "Support";
                case ExtrusionRole.SupportMaterialInterface: return "Support interface";
                case ExtrusionRole.SupportTransition: return "Support Transition";
                case ExtrusionRole.WipeTower: return "Prime Tower";
                case ExtrusionRole.Custom: return "Custom";
                case ExtrusionRole.Mixed: return "Mixed";
                case ExtrusionRole.Flush: return "Flush";
                // Roles without a case fall back to the enum member name, so a newly added role
                // shows its identifier until a case is written for it.
                default: return role.ToString();
            }
        }

        /// <summary>
        /// Parse extrusion role from string
        /// </summary>
        public static ExtrusionRole FromString(string roleString)
        {
            // A null input yields None rather than throwing, the same result as any unrecognised
            // string.
            if (roleString == null) return ExtrusionRole.None;

            // Matching is exact and case-sensitive, so "Skirt" or " skirt" fall through to None.
            // These keys are not the display strings from ToDisplayString, so a display name
            // cannot be parsed back with this method.
            switch (roleString)
            {
                case "perl": return ExtrusionRole.Perimeter;
                case "pern": return ExtrusionRole.ExternalPerimeter;
                case "pero": return ExtrusionRole.OverhangPerimeter;
                case "inn_fill": return ExtrusionRole.InternalInfill;
                case "ins_fill": return ExtrusionRole.SolidInfill;
                case "top_solid_infill": return ExtrusionRole.TopSolidInfill;
                case "bottom_surface": return ExtrusionRole.BottomSurface;
                case "u": return ExtrusionRole.Ironing;
                case "bi": return ExtrusionRole.BridgeInfill;
                case "gf": return ExtrusionRole.GapFill;
                case "skirt": return ExtrusionRole.Skirt;
                case "brim": return ExtrusionRole.Brim;
                case "s_": return ExtrusionRole.SupportMaterial;
                case "si": return ExtrusionRole.SupportMaterialInterface;
                case "sup_transition": return ExtrusionRole.SupportTransition;
                case "wp": return ExtrusionRole.WipeTower;
                case "custom_gcode": return ExtrusionRole.Custom;
                case "avoid_crossing": return ExtrusionRole.Mixed;
                case "flush": return ExtrusionRole.Flush;
            }
            // Unknown keys map to None, and no key parses to FloatingVerticalShell, so that role
            // cannot be read back from text.
            return ExtrusionRole.None;
        }
    }

    /// <summary>
    /// Base class for all extrusion entities (paths, loops, collections)
    /// </summary>
    public abstract class ExtrusionEntity
    {
        /// <summary>
        /// Customization flags for this entity
        /// </summary>
        protected CustomizeFlag _customizeFlag = CustomizeFlag.None;
        /// <summary>
        /// Customize flag setter/getter
        /// </summary>
        public virtual CustomizeFlag CustomizeFlag 
        { 
            get => _customizeFlag; 
            set => _customizeFlag = value; 
        }

        /// <summary>
        /// Layer node to start cooling from with this entity
        /// </summary>
        protected int _coolingNode = -1;
        /// <summary>
        /// Layer node setter/getter
        /// </summary>
        public virtual int CoolingNode 
        { 
            get => _coolingNode; 
            set => _coolingNode = value; 
        }

        /// <summary>
        /// The type of the entity (pure virtual)
        /// </summary>
        public abstract ExtrusionRole Role { get; }

        /// <summary>
        /// Whether or not the entity is a collection (pure virtual)
        /// </summary>
        public abstract bool IsCollection { get; }

        /// <summary>
        /// Whether or not the entity forms a closed loop (pure virtual)
        /// </summary>
        public abstract bool IsLoop { get; }

        /// <summary>
        /// Whether or not this entity can be reversed (pure virtual)
        /// </summary>
        public abstract bool CanReverse { get; }

        /// <summary>
        /// Whether or not this entity can be sorted
        /// </summary>
        public virtual bool CanSort => true;

        /// <summary>
        /// Creates a copy of this entity (pure virtual)
        /// </summary>
        public abstract ExtrusionEntity Clone();

        /// <summary>
        /// Reverses the entity (pure virtual)
        /// </summary>
        public abstract void Reverse();

        /// <summary>
        /// Set reverse-status, if applicable to the entity
        /// </summary>
        public virtual void SetReverse()
        {
        }

        /// <summary>
        /// Returns the first point in the entity (pure virtual)
        /// </summary>
        public abstract ScaledPoint FirstPoint { get; }

        /// <summary>
        /// Returns the last point in the entity (pure virtual)
        /// </summary>
        public abstract ScaledPoint LastPoint { get; }

        /// <summary>
        /// Returns the total length of the entity (pure virtual)
        /// </summary>
        public abstract double Length { get; }

        /// <summary>
        /// The minimum mm^3 per mm of this entity (pure virtual)
        /// </summary>
        public abstract double MinMm3PerMm { get; }

        /// <summary>
        /// Volume of this entity (pure virtual)
        /// </summary>
        public abstract double TotalVolume { get; }

        /// <summary>
        /// Returns single polyline (pure virtual)
        /// </summary>
        public abstract List<ScaledPoint> AsPolyline();

        /// <summary>
        /// Returns a list of polylines (pure virtual)
        /// </summary>
        public abstract List<List<ScaledPoint>> AsPolylines();
    }
}
