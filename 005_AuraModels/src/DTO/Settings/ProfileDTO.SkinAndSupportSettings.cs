/*
 * Holds one section of the ProfileDTO record as init-only properties, each of which reads and
 * writes its own backing field with no check or conversion. The settings cover skirt, solid and
 * micro infill, the three skin blocks, support, wipe tower and tree support. Most settings come as
 * a pair: a property of a plain type and a same-named property ending in Over whose type is
 * nullable, so an unset value (null) can be told apart from any stored value. Values can be
 * assigned only in an object initializer or a with expression, and after that the record is
 * read-only through these members. The three enum types come from the two imported namespaces.
 */
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Settings;

public partial record ProfileDTO
{
    /// <summary>
    /// The getter returns abr exactly as stored and the init accessor writes it unchanged, so null
    /// stays null and readers must handle that case. Unlike most settings here, it has no
    /// non-nullable partner among these members.
    /// </summary>
    public double? SkirtDistanceOver
    {
        get => abr;
        init => abr = value;
    }

    /// <summary>
    /// SkirtLoops is a plain int, so a profile built without it holds 0, while SkirtLoopsOver
    /// defaults to null. Only the nullable member can tell an unset value from an explicit zero.
    /// Negative counts are stored as given because nothing here rejects them.
    /// </summary>
    public int SkirtLoops
    {
        get => abs;
        init => abs = value;
    }

    public int? SkirtLoopsOver
    {
        get => abt;
        init => abt = value;
    }

    /// <summary>
    /// Each FSolid setting pairs a double with a nullable copy. For example, p with {
    /// InfillFSolidEWOver = 0.4 } copies every other field from p and changes only abv, leaving
    /// InfillFSolidEW (abu) at its old value.
    /// </summary>
    public double InfillFSolidEW
    {
        get => abu;
        init => abu = value;
    }

    public double? InfillFSolidEWOver
    {
        get => abv;
        init => abv = value;
    }

    public double InfillFSolidExtrusionFPercent
    {
        get => abw;
        init => abw = value;
    }

    public double? InfillFSolidExtrusionFPercentOver
    {
        get => abx;
        init => abx = value;
    }

    public double InfillFSolidSpeedCoeff
    {
        get => aby;
        init => aby = value;
    }

    public double? InfillFSolidSpeedCoeffOver
    {
        get => abz;
        init => abz = value;
    }

    public double InfillFSolidMinSegmentLength
    {
        get => aca;
        init => aca = value;
    }

    public double? InfillFSolidMinSegmentLengthOver
    {
        get => acb;
        init => acb = value;
    }

    public double InfillFSolidExtendIntoPerimeters
    {
        get => acc;
        init => acc = value;
    }

    public double? InfillFSolidExtendIntoPerimetersOver
    {
        get => acd;
        init => acd = value;
    }

    /// <summary>
    /// The layer count is an int. For example, assigning 3 and leaving the Over member unset gives
    /// InfillPSolidBottomTopLayerCount == 3 and InfillPSolidBottomTopLayerCountOver == null.
    /// </summary>
    public int InfillPSolidBottomTopLayerCount
    {
        get => ace;
        init => ace = value;
    }

    public int? InfillPSolidBottomTopLayerCountOver
    {
        get => acf;
        init => acf = value;
    }

    /// <summary>
    /// bool defaults to false and bool? defaults to null, so the Over member has three states
    /// (null, false, true) against two for the plain one.
    /// </summary>
    public bool InfillPSolidDoThinLayersOnTop
    {
        get => acg;
        init => acg = value;
    }

    public bool? InfillPSolidDoThinLayersOnTopOver
    {
        get => ach;
        init => ach = value;
    }

    /// <summary>
    /// SolidInfillType is an enum. The init accessor stores any value of its underlying type,
    /// including one with no named member, because no Enum.IsDefined check runs here.
    /// </summary>
    public SolidInfillType TopMostSkinInfillPattern
    {
        get => aci;
        init => aci = value;
    }

    public SolidInfillType? TopMostSkinInfillPatternOver
    {
        get => acj;
        init => acj = value;
    }

    public double TopMostSkinExtrusionMultP
    {
        get => ack;
        init => ack = value;
    }

    public double? TopMostSkinExtrusionMultPOver
    {
        get => acl;
        init => acl = value;
    }

    public double TopMostSkinEWCoeff
    {
        get => acm;
        init => acm = value;
    }

    public double? TopMostSkinEWCoeffOver
    {
        get => acn;
        init => acn = value;
    }

    /// <summary>
    /// The skin speeds are ints, so they cannot hold a fractional value, while the extrusion, width
    /// coefficient, angle and ratio members next to them are doubles.
    /// </summary>
    public int TopMostSkinSpeed
    {
        get => aco;
        init => aco = value;
    }

    public int? TopMostSkinSpeedOver
    {
        get => acp;
        init => acp = value;
    }

    public double TopMostSkinInfillAngle
    {
        get => acq;
        init => acq = value;
    }

    public double? TopMostSkinInfillAngleOver
    {
        get => acr;
        init => acr = value;
    }

    public double TopMostSkinInfillExtendIntoPerimeterRatio
    {
        get => acs;
        init => acs = value;
    }

    public double? TopMostSkinInfillExtendIntoPerimeterRatioOver
    {
        get => act;
        init => act = value;
    }

    /// <summary>
    /// The TopIntermediateSkin block, fields acu through adg, repeats the TopMostSkin layout member
    /// for member: Pattern, ExtrusionMultP, EWCoeff, Speed, InfillAngle and
    /// InfillExtendIntoPerimeterRatio, each with an Over partner. That makes 12 properties per skin
    /// block.
    /// </summary>
    public SolidInfillType TopIntermediateSkinInfillPattern
    {
        get => acu;
        init => acu = value;
    }

    public SolidInfillType? TopIntermediateSkinInfillPatternOver
    {
        get => acv;
        init => acv = value;
    }

    public double TopIntermediateSkinExtrusionMultP
    {
        get => acw;
        init => acw = value;
    }

    public double? TopIntermediateSkinExtrusionMultPOver
    {
        get => acx;
        init => acx = value;
    }

    public double TopIntermediateSkinEWCoeff
    {
        get => acy;
        init => acy = value;
    }

    public double? TopIntermediateSkinEWCoeffOver
    {
        get => acz;
        init => acz = value;
    }

    public int TopIntermediateSkinSpeed
    {
        get => ada;
        init => ada = value;
    }

    public int? TopIntermediateSkinSpeedOver
    {
        get => adb;
        init => adb = value;
    }

    public double TopIntermediateSkinInfillAngle
    {
        get => adc;
        init => adc = value;
    }

    public double? TopIntermediateSkinInfillAngleOver
    {
        get => ade;
        init => ade = value;
    }

    public double TopIntermediateSkinInfillExtendIntoPerimeterRatio
    {
        get => adf;
        init => adf = value;
    }

    public double? TopIntermediateSkinInfillExtendIntoPerimeterRatioOver
    {
        get => adg;
        init => adg = value;
    }

    /// <summary>
    /// The Bottom skin block uses the same six-setting layout again, backed by adh through ads. Its
    /// values are stored apart from the two top blocks, so setting one block never changes another.
    /// </summary>
    public SolidInfillType BottomSkinInfillPattern
    {
        get => adh;
        init => adh = value;
    }

    public SolidInfillType? BottomSkinInfillPatternOver
    {
        get => adi;
        init => adi = value;
    }

    public double BottomSkinExtrusionMultP
    {
        get => adj;
        init => adj = value;
    }

    public double? BottomSkinExtrusionMultPOver
    {
        get => adk;
        init => adk = value;
    }

    public double BottomSkinEWCoeff
    {
        get => adl;
        init => adl = value;
    }

    public double? BottomSkinEWCoeffOver
    {
        get => adm;
        init => adm = value;
    }

    public int BottomSkinSpeed
    {
        get => adn;
        init => adn = value;
    }

    public int? BottomSkinSpeedOver
    {
        get => ado;
        init => ado = value;
    }

    public double BottomSkinInfillAngle
    {
        get => adp;
        init => adp = value;
    }

    public double? BottomSkinInfillAngleOver
    {
        get => adq;
        init => adq = value;
    }

    public double BottomSkinInfillExtendIntoPerimeterRatio
    {
        get => adr;
        init => adr = value;
    }

    public double? BottomSkinInfillExtendIntoPerimeterRatioOver
    {
        get => ads;
        init => ads = value;
    }

    /// <summary>
    /// The micro fill pattern uses MicroInfillType, a separate enum from SolidInfillType, so a
    /// value from one cannot be assigned to the other without an explicit cast.
    /// </summary>
    public MicroInfillType InfillPMicroFillPattern
    {
        get => adt;
        init => adt = value;
    }

    public MicroInfillType? InfillPMicroFillPatternOver
    {
        get => adu;
        init => adu = value;
    }

    public double InfillPMicroExtrusionMultP
    {
        get => adv;
        init => adv = value;
    }

    public double? InfillPMicroExtrusionMultPOver
    {
        get => adw;
        init => adw = value;
    }

    public int InfillPMicroSpeed
    {
        get => adx;
        init => adx = value;
    }

    public int? InfillPMicroSpeedOver
    {
        get => ady;
        init => ady = value;
    }

    public double InfillPMicroFillAngle
    {
        get => adz;
        init => adz = value;
    }

    public double? InfillPMicroFillAngleOver
    {
        get => aea;
        init => aea = value;
    }

    /// <summary>
    /// InfillPMicroFillAngle and InfillPMicroFillAngleStep are independent doubles. Nothing here
    /// enforces a unit, a range or any relation between them, so a zero or negative step is stored
    /// as given.
    /// </summary>
    public double InfillPMicroFillAngleStep
    {
        get => aeb;
        init => aeb = value;
    }

    public double? InfillPMicroFillAngleStepOver
    {
        get => aec;
        init => aec = value;
    }

    public double InfillPMicroInfillExtendIntoPerimeterRatio
    {
        get => aed;
        init => aed = value;
    }

    public double? InfillPMicroInfillExtendIntoPerimeterRatioOver
    {
        get => aee;
        init => aee = value;
    }

    /// <summary>
    /// GenerateSupport is stored apart from the support parameters that follow. Setting it to false
    /// does not clear SupportSpeed, SupportFillDensity or the others, and each keeps whatever value
    /// it was given.
    /// </summary>
    public bool GenerateSupport
    {
        get => aef;
        init => aef = value;
    }

    public bool? GenerateSupportOver
    {
        get => aeg;
        init => aeg = value;
    }

    public double SupportExtrusionMultP
    {
        get => aeh;
        init => aeh = value;
    }

    public double? SupportExtrusionMultPOver
    {
        get => aei;
        init => aei = value;
    }

    public double SupportEWCoeff
    {
        get => aej;
        init => aej = value;
    }

    public double? SupportEWCoeffOver
    {
        get => aek;
        init => aek = value;
    }

    /// <summary>
    /// SupportFillType uses SupportInfillType, the third enum in this section. As with the skin
    /// patterns, its value is stored without checking that it names a defined member.
    /// </summary>
    public SupportInfillType SupportFillType
    {
        get => ael;
        init => ael = value;
    }

    public SupportInfillType? SupportFillTypeOver
    {
        get => aem;
        init => aem = value;
    }

    /// <summary>
    /// SupportFillDensity is a double with no range check, so 0, negative values and values above
    /// any upper limit are all kept as assigned.
    /// </summary>
    public double SupportFillDensity
    {
        get => aen;
        init => aen = value;
    }

    public double? SupportFillDensityOver
    {
        get => aeo;
        init => aeo = value;
    }

    public double ClassicSupportBaseFillAngle
    {
        get => aep;
        init => aep = value;
    }

    public double? ClassicSupportBaseFillAngleOver
    {
        get => aeq;
        init => aeq = value;
    }

    public int SupportShellLoopsCount
    {
        get => aer;
        init => aer = value;
    }

    public int? SupportShellLoopsCountOver
    {
        get => aes;
        init => aes = value;
    }

    public int SupportSpeed
    {
        get => aet;
        init => aet = value;
    }

    public int? SupportSpeedOver
    {
        get => aeu;
        init => aeu = value;
    }

    /// <summary>
    /// SupportDoAirgaps is stored apart from the two gap sizes below, so the gap values persist
    /// whichever way the flag is set.
    /// </summary>
    public bool SupportDoAirgaps
    {
        get => aev;
        init => aev = value;
    }

    public bool? SupportDoAirgapsOver
    {
        get => aew;
        init => aew = value;
    }

    /// <summary>
    /// SupportAirGapTop is an int while SupportAirGapBottom is a double. Assigning a fractional top
    /// gap needs an explicit cast that truncates; for example, (int)0.2 stores 0.
    /// </summary>
    public int SupportAirGapTop
    {
        get => aex;
        init => aex = value;
    }

    public int? SupportAirGapTopOver
    {
        get => aey;
        init => aey = value;
    }

    public double SupportAirGapBottom
    {
        get => aez;
        init => aez = value;
    }

    public double? SupportAirGapBottomOver
    {
        get => afa;
        init => afa = value;
    }

    public double ClassicSupportXYDistance
    {
        get => afb;
        init => afb = value;
    }

    public double? ClassicSupportXYDistanceOver
    {
        get => afc;
        init => afc = value;
    }

    public double ClassicSupportExpansion
    {
        get => afd;
        init => afd = value;
    }

    public double? ClassicSupportExpansionOver
    {
        get => afe;
        init => afe = value;
    }

    /// <summary>
    /// Here the plain member is itself nullable, like its Over partner, so a profile built without
    /// it leaves both null rather than 0.
    /// </summary>
    public double? TreeSupportExpansion
    {
        get => aff;
        init => aff = value;
    }

    public double? TreeSupportExpansionOver
    {
        get => afg;
        init => afg = value;
    }

    /// <summary>
    /// SelfSupportDistanceCoeff is a plain double, so a profile that never sets it holds 0.0, not
    /// null.
    /// </summary>
    public double SelfSupportDistanceCoeff
    {
        get => afh;
        init => afh = value;
    }

    public double? SelfSupportDistanceCoeffOver
    {
        get => afi;
        init => afi = value;
    }

    /// <summary>
    /// GenerateInternalSupport is a separate flag from GenerateSupport above, and the two are
    /// stored independently.
    /// </summary>
    public bool GenerateInternalSupport
    {
        get => afj;
        init => afj = value;
    }

    public bool? GenerateInternalSupportOver
    {
        get => afk;
        init => afk = value;
    }

    /// <summary>
    /// The wipe tower settings store position (WipeTowerPosX, WipeTowerPosY) and size
    /// (WipeTowerWidth, WipeTowerLength) as doubles and the two loop counts as ints. No bound
    /// relates the position to the size.
    /// </summary>
    public bool GenerateWipeTower
    {
        get => afl;
        init => afl = value;
    }

    public bool? GenerateWipeTowerOver
    {
        get => afm;
        init => afm = value;
    }

    public double WipeTowerPosX
    {
        get => afn;
        init => afn = value;
    }

    public double? WipeTowerPosXOver
    {
        get => afo;
        init => afo = value;
    }

    public double WipeTowerPosY
    {
        get => afp;
        init => afp = value;
    }

    public double? WipeTowerPosYOver
    {
        get => afq;
        init => afq = value;
    }

    public double WipeTowerWidth
    {
        get => afr;
        init => afr = value;
    }

    public double? WipeTowerWidthOver
    {
        get => afs;
        init => afs = value;
    }

    public double WipeTowerLength
    {
        get => aft;
        init => aft = value;
    }

    public double? WipeTowerLengthOver
    {
        get => afu;
        init => afu = value;
    }

    /// <summary>
    /// Both wipe tower loop counts are ints that accept 0 and negative values unchanged, and each
    /// has its own nullable Over partner.
    /// </summary>
    public int WipeTowerLoopsCount
    {
        get => afv;
        init => afv = value;
    }

    public int? WipeTowerLoopsCountOver
    {
        get => afw;
        init => afw = value;
    }

    public int WipeTowerBrimLoopsCount
    {
        get => afx;
        init => afx = value;
    }

    public int? WipeTowerBrimLoopsCountOver
    {
        get => afy;
        init => afy = value;
    }

    /// <summary>
    /// The InfillS top and bottom counts are separate ints from InfillPSolidBottomTopLayerCount
    /// above. The record holds all three independently and keeps no consistency between them.
    /// </summary>
    public int InfillSTopLayerCount
    {
        get => afz;
        init => afz = value;
    }

    public int? InfillSTopLayerCountOver
    {
        get => aga;
        init => aga = value;
    }

    public int InfillSBottomLayerCount
    {
        get => agb;
        init => agb = value;
    }

    public int? InfillSBottomLayerCountOver
    {
        get => agc;
        init => agc = value;
    }

    /// <summary>
    /// CurrentTreeSupportStyle is an int? rather than an enum, so any integer, or null, is accepted
    /// as stored.
    /// </summary>
    public int? CurrentTreeSupportStyle
    {
        get => agd;
        init => agd = value;
    }

    public int? CurrentTreeSupportStyleOver
    {
        get => age;
        init => age = value;
    }

    /// <summary>
    /// The threshold angle is an int?, so only whole values fit, whereas the branch distance and
    /// diameter below are double?.
    /// </summary>
    public int? TreeSupportThresholdAngle
    {
        get => agf;
        init => agf = value;
    }

    public int? TreeSupportThresholdAngleOver
    {
        get => agg;
        init => agg = value;
    }

    public double? TreeSupportBranchDistance
    {
        get => agh;
        init => agh = value;
    }

    public double? TreeSupportBranchDistanceOver
    {
        get => agi;
        init => agi = value;
    }

    /// <summary>
    /// The section ends with two double? members, agj and agk. Null and 0.0 are distinct values
    /// here, so a missing diameter does not read back as zero.
    /// </summary>
    public double? TreeSupportBranchDiameter
    {
        get => agj;
        init => agj = value;
    }

    public double? TreeSupportBranchDiameterOver
    {
        get => agk;
        init => agk = value;
    }
}
