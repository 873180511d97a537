/*
 * Gives a partial profile record a parameterless constructor that fills its settings with fixed
 * defaults, inside a nullable-enabled region that is restored at the end.
 */
#nullable enable

using System.ComponentModel.DataAnnotations;
namespace Aura.Models.DTO.Settings.TypedProfiles
{
    public partial record SpeedyProfileDTO : ProfileBaseDTO
    {
        /// <summary>
        /// Tells the compiler this constructor sets every required member, so callers can write new
        /// SpeedyProfileDTO() without listing required members in an object initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
        public SpeedyProfileDTO() : base()
        {
            // These assignments run after base() finishes, so they replace any values the base
            // constructor gave the same members.
            this.crm = true;
            this.cro = 1.0;
            this.crq = 0.05;
            this.cru = 30;
            this.crw = 10.0;
            this.cry = 0.25;
            this.csa = 1.0;
            this.csc = 1;
            this.cse = 0.85;
            this.csg = 0.25;
            this.csi = true;
            this.cte = 1;
            this.ctf = 2.0;
            this.ctg = 20.0;
            this.cth = -45.0;
            this.ctj = 45.0;
            this.ctl = 30.0;
            this.ctn = 60.0;
            this.ctp = 35.26438968;
            this.ctr = 60.0;
            this.ctt = 1.0;
            this.cwk = true;
            this.cwm = 10.0;
            this.dft = 0.4;
            this.dfv = 0.4;
            this.djb = 1000.0;
            this.djd = 400.0;
            this.djf = 1000.0;
            this.djn = 1.0;
            this.djp = 0.4;
            this.djr = 50;
            this.djv = 45.0;
        }
    }
}
#nullable restore
