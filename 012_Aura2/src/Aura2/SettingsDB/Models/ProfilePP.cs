/*
 * Builds a profile on top of ProfileTotal and derives a large set of numeric results, grouped
 * under the brim, skirt, support, skin, infill and inset members, from material and extruder
 * settings resolved from a session. Each public constructor first runs base initialization from a
 * profile, may apply aghb.eecr, and then hands the instance with its session or session set to
 * aghc.eect. Calculate runs a fixed chain of helper steps on the same instance. The per-group
 * calculate methods share one pattern: resolve material and extruder, take an override value or
 * compute one, then store results through helper setters that receive this. The layer-index
 * getters at the end choose between a regular value and a layer-0 alternative with one shared
 * test.
 */
using System;
using IExtrusionCalculator = Aura2.Settings.IExtrusionCalculator;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.SettingsDB.Models
{
    public partial class ProfilePP : ProfileTotal
    {
        /// <summary>
        /// Holds twelve strings read from StringTable by numeric id, named after the calculate
        /// methods plus Calculate and _calculator; as public static fields they can be read without
        /// a ProfilePP instance.
        /// </summary>
        public static class PrivateNames
        {
            public static string Inset0PlasticCalculateName;
            public static string InsetXPlasticCalculateName;
            public static string InfillPlasticSolidCalculateName;
            public static string InfillPlasticCellularCalculateName;
            public static string SupportCalculateName;
            public static string BrimCalculateName;
            public static string SkirtCalculateName;
            public static string InsetFiberCalculateName;
            public static string InfillFiberCellularCalculateName;
            public static string InfillFiberSolidCalculateName;
            public static string Calculate;
            public static string _calculator;
            /// <summary>
            /// Being a static constructor, it runs once, before the first access to any of these
            /// fields; the lookups do not follow declaration order, which has no effect because
            /// none of them reads another field.
            /// </summary>
            static PrivateNames()
            {
                Inset0PlasticCalculateName = StringTable.GetFormatString(82154);
                InfillPlasticSolidCalculateName = StringTable.GetFormatString(82131);
                BrimCalculateName = StringTable.GetFormatString(81956);
                _calculator = StringTable.GetFormatString(81934);
                InfillPlasticCellularCalculateName = StringTable.GetFormatString(103017);
                InfillFiberSolidCalculateName = StringTable.GetFormatString(102986);
                InsetFiberCalculateName = StringTable.GetFormatString(105904);
                InfillFiberCellularCalculateName = StringTable.GetFormatString(105892);
                Calculate = StringTable.GetFormatString(105863);
                InsetXPlasticCalculateName = StringTable.GetFormatString(105981);
                SkirtCalculateName = StringTable.GetFormatString(105958);
                SupportCalculateName = StringTable.GetFormatString(105943);
            }
        }
        /// <summary>
        /// Only the _calculator property below reads or writes this field, so a derived override of
        /// that property fully replaces where the value is kept.
        /// </summary>
        private IExtrusionCalculator _extrusionCalculator;
        public int LoopsCountForInsetXP { get; private set; }

        /// <summary>
        /// Shares its name with PrivateNames._calculator, but that is a static string in the nested
        /// class; an unqualified _calculator inside ProfilePP methods resolves to this instance
        /// property.
        /// </summary>
        protected virtual IExtrusionCalculator _calculator
        { get => _extrusionCalculator; set => _extrusionCalculator = value; }

        /// <summary>
        /// Sends the StaticSlot096.ddiu value through mml.cqoy, the same conversion the calculate
        /// methods apply to an override before storing it.
        /// </summary>
        private int _EWUMInset0()
        {
            return mml.cqoy(StaticSlot096.ddiu(this));
        }

        /// <summary>
        /// Reads aggy.eecl, the source the calculate methods test when choosing fiberLoopEwum, but
        /// converts it with no threshold check.
        /// </summary>
        private int _InsetXPlasticEWUM()
        {
            return mml.cqoy(aggy.eecl(this));
        }

        /// <summary>
        /// Returns the same BoundsB.cuhe value that InfillPlasticCellularCalculate divides by
        /// Holder4063.dcpu for its first stored result.
        /// </summary>
        private int _LoopsCountForInsetXP()
        {
            return BoundsB.cuhe(this);
        }
        /// <summary>
        /// Reads aggz.eecn, which SupportCalculate also passes to agkb.eeir when Holder3053.dcia is
        /// below the threshold.
        /// </summary>
        private double _InsetXPlasticExtrusionFilamentPerMM()
        {
            return aggz.eecn(this);
        }

        /// <summary>
        /// Protected, so only derived types can create an instance this way; it calls
        /// ProfileTotal's parameterless constructor and runs neither aghb.eecr nor aghc.eect.
        /// </summary>
        protected ProfilePP()
        {

        }

        /// <summary>
        /// Base initialization from profile finishes before the body runs, so the helpers below see
        /// a ProfileTotal already set up from it.
        /// </summary>
        public ProfilePP(ISessionPP session, ProfileSettings profile) : base(profile)
        {
            // aghb.eecr runs only when the session value, cast to int, equals GetConstant(5);
            // aghc.eect runs in every case afterwards, so it always sees the result of that
            // conditional step.
            if ((int)agha.eecp(session) == ConstantProvider.GetConstant(5))
            {
                aghb.eecr(this);
            }

            aghc.eect(this, session);
        }

        /// <summary>
        /// The base profile comes from SingletonHolder2975.GetSettings(set); the explicit cast
        /// throws InvalidCastException if that object is not a ProfileTotal, before any of the body
        /// runs.
        /// </summary>
        public ProfilePP(SessionSet set, MaskRule mask) : base((ProfileTotal)SingletonHolder2975.GetSettings(set), mask)
        {
            // The test here is inverted compared with the session constructor: aghb.eecr runs when
            // Holder2603.dceo(set) returns false.
            if (!Holder2603.dceo(set))
            {
                aghb.eecr(this);
            }

            aghc.eect(this, set);
        }

        /// <summary>
        /// Follows the same steps as the MaskRule constructor; only the second base argument
        /// differs.
        /// </summary>
        public ProfilePP(SessionSet set, LayupRule layupRule) : base((ProfileTotal)SingletonHolder2975.GetSettings(set), layupRule)
        {
            if (!Holder2603.dceo(set))
            {
                aghb.eecr(this);
            }

            aghc.eect(this, set);
        }

        /// <summary>
        /// Eleven of its thirteen calls write the same starting value,
        /// ConstantProvider.GetConstant(3), each converted to the target's type: a comparison with
        /// zero for the three boolean setters, a cast for the FiberInfillType setter, and the plain
        /// int for the rest; agho and aghp take NumericConstants values instead.
        /// </summary>
        private void ResetCalculatedValues()
        {
            aghd.eecv(this, ConstantProvider.GetConstant(3) != 0);
            aghg.eedb(this, ConstantProvider.GetConstant(3));
            aghh.eedd(this, ConstantProvider.GetConstant(3));
            agho.eedr(this, ConstantProvider.NumericConstants(76));
            aghj.eedh(this, ConstantProvider.GetConstant(3));
            aghm.eedn(this, ConstantProvider.GetConstant(3));
            aghe.eecx(this, ConstantProvider.GetConstant(3) != 0);
            aghn.eedp(this, (FiberInfillType)ConstantProvider.GetConstant(3));
            aghi.eedf(this, ConstantProvider.GetConstant(3));
            aghk.eedj(this, ConstantProvider.GetConstant(3));
            aghf.eecz(this, ConstantProvider.GetConstant(3) != 0);
            aghl.eedl(this, ConstantProvider.GetConstant(3));
            aghp.eedt(this, ConstantProvider.NumericConstants(7));
        }

        /// <summary>
        /// aghr.eedx gets a value from aghq.eedv first, then nine session-based steps run in a
        /// fixed order on the same instance; before reordering them, check what each step reads
        /// from the values the earlier ones store.
        /// </summary>
        protected virtual void Calculate(ISessionPP session)
        {
            aghr.eedx(this, aghq.eedv());
            aght.eeeb(this, session);
            aghv.eeef(this, session);
            aghw.eeeh(this, session);
            aghx.eeej(this, session);
            aghs.eedz(this, session);
            aghy.eeel(this, session);
            agia.eeep(this, session);
            aghz.eeen(this, session);
            aghu.eeed(this, session);

            // The agib, agic and agid steps run only when xtw.dncg(this) is true; otherwise
            // whatever they store keeps its earlier value.
            if (xtw.dncg(this))
            {
                agib.eeer(this, session);
                agic.eeet(this, session);
                agid.eeev(this, session);
            }

            // Holder1723.dbxu(this) chooses the argument: SingletonHolder3425.bywe when true,
            // vpd.disw when false, and the conditional operator evaluates only the chosen side.
            agie.eeex(this, Holder1723.dbxu(this)
                                                    ? SingletonHolder3425.bywe(this)
                                                    : vpd.disw(this));
        }

        public virtual int BrimEWUM { get; protected set; }
        public virtual double BrimExtrusionFilamentPerMM { get; protected set; }

        /// <summary>
        /// Returns without writing anything when rob.dari(this) is false, so results from an
        /// earlier run stay in place.
        /// </summary>
        protected virtual void BrimCalculate(ISessionPP session)
        {
            if (!rob.dari(this))
            {
                return;
            }
            // The extruder and the plastic settings both come from the one agif.eeez(session)
            // result; an explicit cast throws InvalidCastException for an object of another type
            // but lets null through.
            var extruder = (ExtruderPSettings)ExtruderResolver.dbac(agif.eeez(session));
            var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(agif.eeez(session));
            // Override rule used throughout: when the absolute value of agig.eefb is below
            // NumericConstants(117), agij.eefh computes the result from agih.eefd, agii.eeff and
            // the extruder total; otherwise that value itself is stored after mml.cqoy. Because of
            // Math.Abs, -x and x pick the same branch.
            if (Math.Abs(agig.eefb(this)) < ConstantProvider.NumericConstants(117))
            {
                agik.eefj(this, agij.eefh(agih.eefd(this), agii.eeff(this), mml.cqoy(yum.dpdm(extruder).Total)));
            }
            else
            {
                agik.eefj(this, mml.cqoy(agig.eefb(this)));
            }
            // agin.eefp is the five-argument helper used for every plastic result: the shared
            // agih.eefd value, a per-group value, the SingletonHolder1068.dlpw total scaled by a
            // per-group factor, the PlasticTotalsCalculator total after mml.cqoy, and a last
            // per-group argument, here agim.eefn.
            agio.eefr(this, agin.eefp(agih.eefd(this), DistanceProvider.GetDistance(this), SingletonHolder1068.dlpw(plasticSettings).Total * agil.eefl(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), agim.eefn(this)));
        }

        public virtual int InfillPCellularEWUM { get; protected set; }
        public virtual double InfillPCellularExtrusionFilamentPerMM { get; protected set; }
        public virtual double InfillPCellularExtrusionFilamentPerMMFL { get; protected set; }
        public virtual double InfillPCellularExtrusionFilamentPerMMFiberFL { get; protected set; }
        /// <summary>
        /// Stores the override-or-computed value through agis.eefz, then three agin.eefp results
        /// that share everything but the factor and the last argument: the first uses agiu.eegd and
        /// BoundsB.cuhe divided by Holder4063.dcpu, and the other two use Holder3043.dchy with
        /// loopEwum and fiberLoopEwum.
        /// </summary>
        protected virtual void InfillPlasticCellularCalculate(ISessionPP session)
        {
            int loopEwum;
            int fiberLoopEwum;
            var extruder = (ExtruderPSettings)ExtruderResolver.dbac(agip.eeft(session));
            var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(agip.eeft(session));
            if (Math.Abs(agiq.eefv(this)) < ConstantProvider.NumericConstants(117))
            {
                // In this computed case the third argument is
                // ExtruderSettingsReader2.dhgs(extruder) itself, not the mml.cqoy extruder total
                // that the other plastic methods pass.
                agis.eefz(this, agij.eefh(agih.eefd(this), agir.eefx(this), ExtruderSettingsReader2.dhgs(extruder)));
            }
            else
            {
                agis.eefz(this, mml.cqoy(agiq.eefv(this)));
            }
            loopEwum = agim.eefn(this);
            // fiberLoopEwum uses the same threshold rule: agit.eegb when aggy.eecl is below
            // NumericConstants(117) in absolute value, otherwise aggy.eecl after mml.cqoy. This
            // block appears unchanged in eight calculate methods, so any change to the rule must
            // be made in every one of them.
            if (Math.Abs(aggy.eecl(this)) < ConstantProvider.NumericConstants(117))
            {
                fiberLoopEwum = agit.eegb(this);
            }
            else
            {
                fiberLoopEwum = mml.cqoy(aggy.eecl(this));
            }
            agiv.eegf(this, agin.eefp(agih.eefd(this), ExtruderNumberReader.dazy(this), SingletonHolder1068.dlpw(plasticSettings).Total * agiu.eegd(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), BoundsB.cuhe(this) / Holder4063.dcpu(this)));
            agiw.eegh(this, agin.eefp(agih.eefd(this), ExtruderNumberReader.dazy(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), loopEwum));
            agix.eegj(this, agin.eefp(agih.eefd(this), ExtruderNumberReader.dazy(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), fiberLoopEwum));
        }

        public virtual int TopSkinEWUM { get; protected set; }
        public virtual int TopMostSkinEWUM { get; protected set; }
        public virtual int TopIntermediateSkinEWUM { get; protected set; }
        public virtual int BottomSkinEWUM { get; protected set; }
        public virtual int BottomMostSkinEWUM { get; protected set; }
        public virtual int BottomIntermediateSkinEWUM { get; protected set; }
        public virtual int BridgeEWUM { get; protected set; }
        public virtual int OverhangEWUM { get; protected set; }
        public virtual int ReplaceFiberPlasticSolidEWUM { get; protected set; }
        public virtual double OverhangExtrusionFilamentPerMM { get; protected set; }
        public virtual double ReplaceFiberPlasticSolidExtrusionFilamentPerMM { get; protected set; }

        /// <summary>
        /// Applies the override-or-compute rule three times, to Holder2853.dcgm, Holder2983.dchm
        /// and agjd.eegv, each computed from the same extruder total. It then stores five values
        /// through mml.cqoy alone and seven agin.eefp results, all ending in the
        /// SingletonHolder4477.cwew value and differing in their per-group value and factor.
        /// </summary>
        protected virtual void SolidSkinCalculate(ISessionPP session)
        {
            var extruder = (ExtruderPSettings)ExtruderResolver.dbac(agiy.eegl(session));
            var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(agiy.eegl(session));
            if (Math.Abs(Holder2853.dcgm(this)) < ConstantProvider.NumericConstants(117))
            {
                agja.eegp(this, agij.eefh(agih.eefd(this), agiz.eegn(this), mml.cqoy(yum.dpdm(extruder).Total)));
            }
            else
            {
                agja.eegp(this, mml.cqoy(Holder2853.dcgm(this)));
            }
            if (Math.Abs(Holder2983.dchm(this)) < ConstantProvider.NumericConstants(117))
            {
                agjc.eegt(this, agij.eefh(agih.eefd(this), agjb.eegr(this), mml.cqoy(yum.dpdm(extruder).Total)));
            }
            else
            {
                agjc.eegt(this, mml.cqoy(Holder2983.dchm(this)));
            }
            if (Math.Abs(agjd.eegv(this)) < ConstantProvider.NumericConstants(117))
            {
                agjf.eegz(this, agij.eefh(agih.eefd(this), agje.eegx(this), mml.cqoy(yum.dpdm(extruder).Total)));
            }
            else
            {
                agjf.eegz(this, mml.cqoy(agjd.eegv(this)));
            }
            // Holder3053.dcia is stored here with no check, while the infill, inset and support
            // methods first test that value against the threshold.
            agjg.eehb(this, mml.cqoy(Holder3053.dcia(this)));

            agjo.eehr(this, agin.eefp(agih.eefd(this), agjn.eehp(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder2973.dchk(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
            agji.eehf(this, mml.cqoy(Holder1093.dbsy(this)));
            agjm.eehn(this, agin.eefp(agih.eefd(this), agjl.eehl(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder2833.dcgi(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
            agju.eeid(this, agin.eefp(agih.eefd(this), agjt.eeib(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3193.dcjc(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
            agjh.eehd(this, mml.cqoy(Holder3133.dciq(this)));
            agjq.eehv(this, agin.eefp(agih.eefd(this), agjp.eeht(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
            agjj.eehh(this, mml.cqoy(Holder3263.dcjq(this)));
            // The infill solid and micro methods store this same Holder3343.dckg value first,
            // through agjz.eein and agkg.eejb.
            agjk.eehj(this, mml.cqoy(Holder3343.dckg(this)));
            agjw.eeih(this, agin.eefp(agih.eefd(this), agjv.eeif(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3253.dcjo(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
            agjs.eehz(this, agin.eefp(agih.eefd(this), agjr.eehx(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3123.dcio(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
            agjy.eeil(this, agin.eefp(agih.eefd(this), agjx.eeij(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3333.dcke(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
        }

    public virtual int InfillPSolidEWUM { get; protected set; }
    public virtual int InfillPSolidEWUMFL { get; protected set; }
    public virtual double InfillPSolidExtrusionFilamentPerMM { get; protected set; }
    public virtual double InfillPSolidExtrusionFilamentPerMMFL { get; protected set; }
    public virtual double InfillPSolidExtrusionFilamentPerMMFiberFL { get; protected set; }
    /// <summary>
    /// Reads plastic settings through agiy.eegl, the session accessor SolidSkinCalculate uses, and
    /// resolves no extruder; the computed case depends on SingletonHolder3298.dmha instead.
    /// </summary>
    protected virtual void InfillPlasticSolidCalculate(ISessionPP session)
    {
        int loopEwum;
        int fiberLoopEwum;
        var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(agiy.eegl(session));
        agjz.eein(this, mml.cqoy(Holder3343.dckg(this)));
        // When Holder3053.dcia is below the threshold in absolute value, agkb.eeir computes the
        // value from agih.eefd, agka.eeip and dmha; the Inset0 and InsetX methods use the same
        // form with their own per-group value.
        if (Math.Abs(Holder3053.dcia(this)) < ConstantProvider.NumericConstants(117))
        {
            agkc.eeit(this, agkb.eeir(agih.eefd(this), agka.eeip(this), SingletonHolder3298.dmha(this)));
        }
        else
        {
            agkc.eeit(this, mml.cqoy(Holder3053.dcia(this)));
        }
        loopEwum = agim.eefn(this);
        if (Math.Abs(aggy.eecl(this)) < ConstantProvider.NumericConstants(117))
        {
            fiberLoopEwum = agit.eegb(this);
        }
        else
        {
            fiberLoopEwum = mml.cqoy(aggy.eecl(this));
        }
        // The first result uses dmha, which GetInfillPSolidEWUM returns on every non-zero layer;
        // the next two use dmgy, its layer-0 alternative, with loopEwum and fiberLoopEwum as the
        // last argument.
        agkd.eeiv(this, agin.eefp(agih.eefd(this), SingletonHolder3298.dmha(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3403.dcks(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
        agke.eeix(this, agin.eefp(agih.eefd(this), SingletonHolder3288.dmgy(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), loopEwum));
        agkf.eeiz(this, agin.eefp(agih.eefd(this), SingletonHolder3288.dmgy(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), fiberLoopEwum));
    }

    public virtual int InfillPMicroEWUM { get; protected set; }
    public virtual double InfillPMicroExtrusionFilamentPerMMForMacroLayer { get; protected set; }
    public virtual double InfillPMicroExtrusionFilamentPerMMForInfillLayer { get; protected set; }
    /// <summary>
    /// Both results use vll.dill and the agkh.eejd factor and differ only in the last argument: the
    /// first divides it by Holder4063.dcpu, the divisor InfillPlasticCellularCalculate also uses.
    /// </summary>
    protected virtual void InfillPlasticMicroCalculate(ISessionPP session)
    {
        var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(agiy.eegl(session));
        agkg.eejb(this, mml.cqoy(Holder3343.dckg(this)));
        agkj.eejh(this, agin.eefp(agih.eefd(this), vll.dill(this), SingletonHolder1068.dlpw(plasticSettings).Total * agkh.eejd(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this)) / Holder4063.dcpu(this)));
        agki.eejf(this, agin.eefp(agih.eefd(this), vll.dill(this), SingletonHolder1068.dlpw(plasticSettings).Total * agkh.eejd(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this))));
    }

    public virtual int InfillFCellularEWUM { get; protected set; }
    public virtual double InfillFCellularExtrusionFilamentPerMM { get; protected set; }
    public virtual double InfillFCellularExtrusionFilamentPerMMFL { get; protected set; }
    public virtual double InfillFCellularExtrusionFilamentPerMMFiberFL { get; protected set; }
    public virtual double InfillFCellularExtrusionFiberPerMM { get; protected set; }
    /// <summary>
    /// Resolves a composite material and a composite extruder from agkk.eejj(session) and returns
    /// early if either is null, so every value from an earlier run stays; a non-null object of the
    /// wrong type still makes its cast throw.
    /// </summary>
    protected virtual void InfillFiberCellularCalculate(ISessionPP session)
    {
        int lineEwum;
        int loopEwum;
        int fiberLoopEwum;
        var compositeSettings = (CompositeSettings)SingletonHolder1058.dlpu(agkk.eejj(session));
        var extrusionCompose = (ExtruderCSettings)ExtruderResolver.dbac(agkk.eejj(session));

        if (compositeSettings == null || extrusionCompose == null)
        {
            return;
        }

        agkm.eejn(this, mml.cqoy(agkl.eejl(this)));
        // Divides agkn.eejp by NumericConstants(27); the fiber solid and inset fiber methods apply
        // the same divisor in their matching step.
        agko.eejr(this, agkn.eejp(this) / ConstantProvider.NumericConstants(27));
        lineEwum = agkp.eejt(this);
        loopEwum = agim.eefn(this);
        if (Math.Abs(aggy.eecl(this)) < ConstantProvider.NumericConstants(117))
        {
            fiberLoopEwum = agit.eegb(this);
        }
        else
        {
            fiberLoopEwum = mml.cqoy(aggy.eecl(this));
        }

        // agkr.eejx takes the shared agih.eefd value, one of lineEwum, loopEwum or fiberLoopEwum,
        // a per-group value and three composite-settings totals. Both loop results are multiplied
        // by NumericConstants(187) after the call and the line result is not; the fiber-loop
        // variant also multiplies its last total by agku.eekd.
        agks.eejz(this, agkr.eejx(agih.eefd(this), lineEwum, rsv.dbaw(this), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total));
        // Unlike the other two results, this one passes SingletonHolder3355.byvq through mml.cqoy
        // instead of rsv.dbaw.
        agkv.eekf(this, agkr.eejx(agih.eefd(this), fiberLoopEwum, mml.cqoy(SingletonHolder3355.byvq(this)), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total * agku.eekd(this)) * ConstantProvider.NumericConstants(187));
        agkt.eekb(this, agkr.eejx(agih.eefd(this), loopEwum, rsv.dbaw(this), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total) * ConstantProvider.NumericConstants(187));
    }

    public virtual int InfillFSolidEWUM { get; protected set; }
    public virtual double InfillFSolidExtrusionFilamentPerMM { get; protected set; }
    public virtual double InfillFSolidExtrusionFilamentPerMMFL { get; protected set; }
    public virtual double InfillFSolidExtrusionFilamentPerMMFiberFL { get; protected set; }
    public virtual double InfillFSolidExtrusionFiberPerMM { get; protected set; }
    /// <summary>
    /// Uses the same guard and structure as InfillFiberCellularCalculate, but the line and loop
    /// results take ExtruderSettingsProvider.dbag(this) as their per-group value.
    /// </summary>
    protected virtual void InfillFiberSolidCalculate(ISessionPP session)
    {
        int lineEwum;
        int loopEwum;
        int fiberLoopEwum;
        var compositeSettings = (CompositeSettings)SingletonHolder1058.dlpu(agkk.eejj(session));
        var extruder = (ExtruderCSettings)ExtruderResolver.dbac(agkk.eejj(session));

        if (compositeSettings == null || extruder == null)
        {
            return;
        }

        // The int cast truncates toward zero after the multiplication, so a product of 412.9
        // stores 412 and -0.7 stores 0.
        agkx.eekj(this, (int)(agkw.eekh(this) * ConstantProvider.NumericConstants(9)));
        lineEwum = agkp.eejt(this);
        agkz.eekn(this, agky.eekl(this) / ConstantProvider.NumericConstants(27));
        loopEwum = agim.eefn(this);
        if (Math.Abs(aggy.eecl(this)) < ConstantProvider.NumericConstants(117))
        {
            fiberLoopEwum = agit.eegb(this);
        }
        else
        {
            fiberLoopEwum = mml.cqoy(aggy.eecl(this));
        }

        agla.eekp(this, agkr.eejx(agih.eefd(this), lineEwum, ExtruderSettingsProvider.dbag(this), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total));
        aglb.eekr(this, agkr.eejx(agih.eefd(this), loopEwum, ExtruderSettingsProvider.dbag(this), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total) * ConstantProvider.NumericConstants(187));
        aglc.eekt(this, agkr.eejx(agih.eefd(this), fiberLoopEwum, mml.cqoy(SingletonHolder3355.byvq(this)), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total * agku.eekd(this)) * ConstantProvider.NumericConstants(187));
    }

    public virtual int Inset0EWUM { get; protected set; }
    public virtual int Inset0EWUMFL { get; protected set; }

    public virtual double Inset0ExtrusionFilamentPerMM { get; protected set; }
    public virtual double Inset0ExtrusionFilamentNoSolidPerMMFL { get; protected set; }
    public virtual double Inset0ExtrusionFilamentNoSolidPerMMFiberFL { get; protected set; }

    public virtual double Inset0ExtrusionFilamentPerMMFL { get; protected set; }
    public virtual double Inset0ExtrusionFilamentPerMMFiberFL { get; protected set; }
    /// <summary>
    /// Resolves the two override-or-compute values for agle.eekx and Holder3053.dcia, then five
    /// agin.eefp results. The first three use SingletonHolder3375.byvu, which GetEWUMInset0 returns
    /// on every non-zero layer, and the last two use its layer-0 alternative,
    /// SingletonHolder3385.byvw.
    /// </summary>
    protected virtual void Inset0PlasticCalculate(ISessionPP session)
    {
        int loopEwum;
        int fiberLoopEwum;
        var extruder = (ExtruderPSettings)ExtruderResolver.dbac(agld.eekv(session));
        var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(agld.eekv(session));
        if (Math.Abs(agle.eekx(this)) < ConstantProvider.NumericConstants(117))
        {
            aglg.eelb(this, agij.eefh(agih.eefd(this), aglf.eekz(this), mml.cqoy(yum.dpdm(extruder).Total)));
        }
        else
        {
            aglg.eelb(this, mml.cqoy(agle.eekx(this)));
        }
        if (Math.Abs(Holder3053.dcia(this)) < ConstantProvider.NumericConstants(117))
        {
            aglh.eeld(this, agkb.eeir(agih.eefd(this), agka.eeip(this), SingletonHolder3375.byvu(this)));
        }
        else
        {
            aglh.eeld(this, mml.cqoy(Holder3053.dcia(this)));
        }
        loopEwum = agim.eefn(this);
        if (Math.Abs(aggy.eecl(this)) < ConstantProvider.NumericConstants(117))
        {
            fiberLoopEwum = agit.eegb(this);
        }
        else
        {
            fiberLoopEwum = mml.cqoy(aggy.eecl(this));
        }
        // Only this first result divides the SingletonHolder4477.cwew value by
        // SingletonHolder4487.cwey; the others pass loopEwum or fiberLoopEwum as their last
        // argument.
        aglj.eelh(this, agin.eefp(agih.eefd(this), SingletonHolder3375.byvu(this), SingletonHolder1068.dlpw(plasticSettings).Total * agli.eelf(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this)) / SingletonHolder4487.cwey(this)));
        agll.eell(this, agin.eefp(agih.eefd(this), SingletonHolder3375.byvu(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), fiberLoopEwum));
        aglk.eelj(this, agin.eefp(agih.eefd(this), SingletonHolder3375.byvu(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), loopEwum));
        aglm.eeln(this, agin.eefp(agih.eefd(this), SingletonHolder3385.byvw(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), loopEwum));
        agln.eelp(this, agin.eefp(agih.eefd(this), SingletonHolder3385.byvw(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), fiberLoopEwum));
    }

    public virtual int InsetXFEWUM { get; protected set; }
    public virtual double InsetXFExtrusionFilamentPerMM { get; protected set; }
    public virtual double InsetXFExtrusionFilamentPerMMFL { get; protected set; }
    public virtual double InsetXFExtrusionFilamentPerMMFiberFL { get; protected set; }
    public virtual double InsetXFExtrusionFiberPerMM { get; protected set; }
    /// <summary>
    /// Calls aglo.eelr(session) twice, once for the material and once for the extruder, and skips
    /// the resolver whenever the result is null, so a missing composite ends in the early return
    /// below.
    /// </summary>
    protected virtual void InsetFiberCalculate(ISessionPP session)
    {
        int lineEwum;
        int loopEwum;
        int fiberLoopEwum;
        ISEMPPComposite materialComposite = aglo.eelr(session);
        IMaterial material = materialComposite == null ? null : SingletonHolder1058.dlpu(materialComposite);
        // A null material casts to null, but a non-null material that is not CompositeSettings
        // throws InvalidCastException here, before the guard.
        var compositeSettings = (CompositeSettings)material;
        ISEMPPComposite extruderComposite = aglo.eelr(session);
        IExtruder extruder = extruderComposite == null ? null : ExtruderResolver.dbac(extruderComposite);
        var extrusionCompose = (ExtruderCSettings)extruder;

        if (compositeSettings == null || extrusionCompose == null)
        {
            return;
        }

        aglq.eelv(this, mml.cqoy(aglp.eelt(this)));
        agls.eelz(this, aglr.eelx(this) / ConstantProvider.NumericConstants(27));
        lineEwum = agkp.eejt(this);
        loopEwum = agim.eefn(this);
        if (Math.Abs(aggy.eecl(this)) < ConstantProvider.NumericConstants(117))
        {
            fiberLoopEwum = agit.eegb(this);
        }
        else
        {
            fiberLoopEwum = mml.cqoy(aggy.eecl(this));
        }

        aglt.eemb(this, agkr.eejx(agih.eefd(this), lineEwum, SingletonHolder3345.byvo(this), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total));
        // Unlike the other fiber methods, both loop results are rounded with Math.Round to
        // GetConstant(8) digits after the NumericConstants(187) scaling; that overload rounds
        // midpoints to even.
        aglv.eemf(this, Math.Round(agkr.eejx(agih.eefd(this), fiberLoopEwum, mml.cqoy(SingletonHolder3355.byvq(this)), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total * agku.eekd(this)) * ConstantProvider.NumericConstants(187), ConstantProvider.GetConstant(8)));
        aglu.eemd(this, Math.Round(agkr.eejx(agih.eefd(this), loopEwum, SingletonHolder3345.byvo(this), mml.cqoy(yuq.dpdu(compositeSettings).Total), mml.cqoy(CompositeVolumeCalculator.dpds(compositeSettings).Total), agkq.eejv(compositeSettings).Total) * ConstantProvider.NumericConstants(187), ConstantProvider.GetConstant(8)));
    }

    public virtual int InsetXPEWUM { get; protected set; }
    public virtual int InsetXPEWUMFL { get; protected set; }
    public virtual double InsetXPExtrusionFilamentPerMM { get; protected set; }
    public virtual double InsetXPExtrusionFilamentPerMMFL { get; protected set; }
    public virtual double InsetXPExtrusionFilamentPerMMFiberFL { get; protected set; }
    public virtual double InsetXPExtrusionFilamentNoSolidPerMMFL { get; protected set; }
    public virtual double InsetXPExtrusionFilamentNoSolidPerMMFiberFL { get; protected set; }
    /// <summary>
    /// Follows the Inset0PlasticCalculate pattern: results built on SingletonHolder3395.byvy match
    /// what GetInsetXPlasticEWUM returns on every non-zero layer, and those built on
    /// SingletonHolder3405.bywa match its layer-0 alternative. Every agin.eefp call here uses the
    /// agmb.eemr factor.
    /// </summary>
    protected virtual void InsetXPlasticCalculate(ISessionPP session)
    {
        int loopEwum;
        int fiberLoopEwum;
        var extruder = (ExtruderPSettings)ExtruderResolver.dbac(aglw.eemh(session));
        var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(aglw.eemh(session));
        if (Math.Abs(aglx.eemj(this)) < ConstantProvider.NumericConstants(117))
        {
            aglz.eemn(this, agij.eefh(agih.eefd(this), agly.eeml(this), mml.cqoy(yum.dpdm(extruder).Total)));
        }
        else
        {
            aglz.eemn(this, mml.cqoy(aglx.eemj(this)));
        }
        if (Math.Abs(Holder3053.dcia(this)) < ConstantProvider.NumericConstants(117))
        {
            agma.eemp(this, agkb.eeir(agih.eefd(this), agka.eeip(this), SingletonHolder3395.byvy(this)));
        }
        else
        {
            agma.eemp(this, mml.cqoy(Holder3053.dcia(this)));
        }
        loopEwum = agim.eefn(this);
        if (Math.Abs(aggy.eecl(this)) < ConstantProvider.NumericConstants(117))
        {
            fiberLoopEwum = agit.eegb(this);
        }
        else
        {
            fiberLoopEwum = mml.cqoy(aggy.eecl(this));
        }
        // The first result divides the SingletonHolder4477.cwew value by Holder3583.dcmc, a
        // divisor the other inset methods do not use.
        agmc.eemt(this, agin.eefp(agih.eefd(this), SingletonHolder3395.byvy(this), SingletonHolder1068.dlpw(plasticSettings).Total * agmb.eemr(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this)) / Holder3583.dcmc(this)));
        agmg.eenb(this, agin.eefp(agih.eefd(this), SingletonHolder3405.bywa(this), SingletonHolder1068.dlpw(plasticSettings).Total * agmb.eemr(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), fiberLoopEwum));
        agme.eemx(this, agin.eefp(agih.eefd(this), SingletonHolder3395.byvy(this), SingletonHolder1068.dlpw(plasticSettings).Total * agmb.eemr(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), fiberLoopEwum));
        agmd.eemv(this, agin.eefp(agih.eefd(this), SingletonHolder3395.byvy(this), SingletonHolder1068.dlpw(plasticSettings).Total * agmb.eemr(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), loopEwum));
        agmf.eemz(this, agin.eefp(agih.eefd(this), SingletonHolder3405.bywa(this), SingletonHolder1068.dlpw(plasticSettings).Total * agmb.eemr(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), loopEwum));
    }

    public virtual int SkirtEWUM { get; protected set; }
    public virtual double SkirtExtrusionFilamentPerMM { get; protected set; }
    /// <summary>
    /// Returns early when rod.darm(this) is false. The first value is always computed by agij.eefh
    /// with NumericConstants(187) as its middle argument, with no override check as in
    /// BrimCalculate.
    /// </summary>
    protected virtual void SkirtCalculate(ISessionPP session)
    {
        if (!rod.darm(this))
        {
            return;
        }
        var extruder = (ExtruderPSettings)ExtruderResolver.dbac(agmh.eend(session));
        var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(agmh.eend(session));
        agmi.eenf(this, agij.eefh(agih.eefd(this), ConstantProvider.NumericConstants(187), mml.cqoy(yum.dpdm(extruder).Total)));
        agmk.eenj(this, agin.eefp(agih.eefd(this), rox.dasy(this), SingletonHolder1068.dlpw(plasticSettings).Total * agmj.eenh(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), agim.eefn(this)));
    }

    public virtual int SelfSupportDistanceUM { get; protected set; }
    public virtual int SupportEWUMRegular { get; protected set; }
    public virtual int SupportEWUMInterface { get; protected set; }
    public virtual int SupportEWUMFL { get; protected set; }

    public virtual double SupportExtrusionFilamentThinPerMM { get; protected set; }
    public virtual double SupportExtrusionFilamentThickPerMM { get; protected set; }
    public virtual double SupportExtrusionFilamentInterfacePerMM { get; protected set; }

    public virtual double SupportExtrusionFilamentPerMMFL { get; protected set; }
    public virtual double SupportExtrusionFilamentPerMMFiberFL { get; protected set; }
    /// <summary>
    /// The value stored through agmm.eenn is written on every call, even when the
    /// SingletonHolder4417.cwek check below returns early; everything after that check runs only
    /// when it is true.
    /// </summary>
    protected virtual void SupportCalculate(ISessionPP session)
    {
        int loopEwum;
        int fiberLoopEwum;
        // Math.Clamp limits agml.eenl to NumericConstants(7) as the lower bound and
        // NumericConstants(2) as the upper bound, and throws ArgumentException if the lower bound
        // is greater than the upper.
        var mm = Math.Clamp(agml.eenl(this), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(2));
        // The clamped value is scaled by SingletonHolder3375.byvu, rounded with the
        // MidpointRounding mode cast from GetConstant(3), and then cast to int.
        agmm.eenn(this, (int)Math.Round(mm * SingletonHolder3375.byvu(this), (MidpointRounding)ConstantProvider.GetConstant(3)));
        if (!SingletonHolder4417.cwek(this))
        {
            return;
        }
        var extruder = (ExtruderPSettings)ExtruderResolver.dbac(agmn.eenp(session));
        var plasticSettings = (PlasticSettings)SingletonHolder1058.dlpu(agmn.eenp(session));
        // Two session sources are used: agmn.eenp supplies the extruder and plastic settings for
        // most results, while agmo.eenr supplies a second material and extruder, used only for the
        // agmu.eeod step and the final agnc.eeot result.
        var material = (PlasticSettings)SingletonHolder1058.dlpu(agmo.eenr(session));
        var materialExtruder = (ExtruderPSettings)ExtruderResolver.dbac(agmo.eenr(session));
        if (Math.Abs(agmp.eent(this)) < ConstantProvider.NumericConstants(117))
        {
            agmr.eenx(this, agij.eefh(agih.eefd(this), agmq.eenv(this), mml.cqoy(yum.dpdm(extruder).Total)));
        }
        else
        {
            agmr.eenx(this, mml.cqoy(agmp.eent(this)));
        }
        if (Math.Abs(agms.eenz(this)) < ConstantProvider.NumericConstants(117))
        {
            agmu.eeod(this, agij.eefh(agih.eefd(this), agmt.eeob(this), mml.cqoy(yum.dpdm(materialExtruder).Total)));
        }
        else
        {
            agmu.eeod(this, mml.cqoy(agms.eenz(this)));
        }
        // agmv.eeof receives values rather than this; SingletonHolder1617.cviw and BoundsA.cuhc
        // are divided by NumericConstants(9) first, the constant InfillFiberSolidCalculate
        // multiplies by.
        agmv.eeof(SingletonHolder4417.cwek(this), oou.cuti(this), SingletonHolder4477.cwew(this), SingletonHolder1617.cviw(this) / ConstantProvider.NumericConstants(9), BoundsA.cuhc(this) / ConstantProvider.NumericConstants(9), SingletonHolder1067.cveq(this), SingletonHolder1077.cves(this), SingletonHolder1097.cvew(this), SingletonHolder1087.cveu(this));
        // Here the computed case passes aggz.eecn and SingletonHolder1617.cviw to agkb.eeir, where
        // the inset and solid-infill methods pass agka.eeip and their own per-group value.
        if (Math.Abs(Holder3053.dcia(this)) < ConstantProvider.NumericConstants(117))
        {
            agmw.eeoh(this, agkb.eeir(agih.eefd(this), aggz.eecn(this), SingletonHolder1617.cviw(this)));
        }
        else
        {
            agmw.eeoh(this, mml.cqoy(Holder3053.dcia(this)));
        }
        loopEwum = agim.eefn(this);
        if (Math.Abs(aggy.eecl(this)) < ConstantProvider.NumericConstants(117))
        {
            fiberLoopEwum = agit.eegb(this);
        }
        else
        {
            fiberLoopEwum = mml.cqoy(aggy.eecl(this));
        }
        agmx.eeoj(this, agin.eefp(agih.eefd(this), SingletonHolder1867.cvku(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), loopEwum));
        agmy.eeol(this, agin.eefp(agih.eefd(this), SingletonHolder1867.cvku(this), SingletonHolder1068.dlpw(plasticSettings).Total * Holder3043.dchy(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), fiberLoopEwum));
        agmz.eeon(this, agin.eefp(agih.eefd(this), SingletonHolder1617.cviw(this), SingletonHolder1068.dlpw(plasticSettings).Total * SingletonHolder1118.dlqg(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this)) / SingletonHolder4487.cwey(this)));
        // When oou.cuti(this), cast to int, differs from GetConstant(0), the last argument is
        // divided by agnb.eeor; otherwise it is divided by SingletonHolder4487.cwey, the same
        // divisor agmz.eeon uses just above.
        if ((int)oou.cuti(this) != ConstantProvider.GetConstant(0))
        {
            agna.eeop(this, agin.eefp(agih.eefd(this), SingletonHolder1617.cviw(this), SingletonHolder1068.dlpw(plasticSettings).Total * SingletonHolder1118.dlqg(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this)) / agnb.eeor(this)));
        }
        else
        {
            agna.eeop(this, agin.eefp(agih.eefd(this), SingletonHolder1617.cviw(this), SingletonHolder1068.dlpw(plasticSettings).Total * SingletonHolder1118.dlqg(this), mml.cqoy(PlasticTotalsCalculator.dhua(plasticSettings).Total), mml.cqoy(SingletonHolder4477.cwew(this)) / SingletonHolder4487.cwey(this)));
        }
        // Uses the second material from agmo.eenr, with its own factor SingletonHolder1078.dlpy
        // and BoundsA.cuhc as the per-group value.
        agnc.eeot(this, agin.eefp(agih.eefd(this), BoundsA.cuhc(this), SingletonHolder1068.dlpw(material).Total * SingletonHolder1078.dlpy(this), mml.cqoy(PlasticTotalsCalculator.dhua(material).Total), mml.cqoy(SingletonHolder4477.cwew(this)) / SingletonHolder4487.cwey(this)));
    }

    /// <summary>
    /// Returns SingletonHolder3385.byvw only for layerIndex 0 when the bitwise OR of
    /// Holder1753.dbya and Holder1763.dbyc is greater than GetConstant(3); otherwise it returns
    /// SingletonHolder3375.byvu. For a non-zero layer the || stops early and neither flag is read.
    /// Example: layer 3 returns byvu in every case; layer 0 with operands 2 and 4 gives an OR of 6
    /// and returns byvw only if 6 exceeds the constant.
    /// </summary>
    public int GetEWUMInset0(int layerIndex)
    {
        if (layerIndex != 0 || (Holder1753.dbya(this) | Holder1763.dbyc(this)) <= ConstantProvider.GetConstant(3))
        {
            return SingletonHolder3375.byvu(this);
        }
        return SingletonHolder3385.byvw(this);
    }

    /// <summary>
    /// Makes the same decision as GetEWUMInset0 in two separate checks; a non-zero layerIndex
    /// returns SingletonHolder3395.byvy before either flag is read.
    /// </summary>
    public int GetInsetXPlasticEWUM(int layerIndex)
    {
        if (layerIndex != 0)
        {
            return SingletonHolder3395.byvy(this);
        }
        if ((Holder1753.dbya(this) | Holder1763.dbyc(this)) <= ConstantProvider.GetConstant(3))
        {
            return SingletonHolder3395.byvy(this);
        }
        return SingletonHolder3405.bywa(this);
    }

    /// <summary>
    /// Returns agnd.eeov unchanged when SingletonHolder1067.cveq(this) is true and adds
    /// NumericConstants(108) to it when false; SupportCalculate also passes that cveq value to
    /// agmv.eeof.
    /// </summary>
    public double GetOverhangInfillAngle()
    {
        if (!SingletonHolder1067.cveq(this))
        {
            return agnd.eeov(this) + ConstantProvider.NumericConstants(108);
        }
        return agnd.eeov(this);
    }

    /// <summary>
    /// Applies the GetEWUMInset0 layer-0 rule to choose between SingletonHolder3298.dmha and its
    /// layer-0 alternative SingletonHolder3288.dmgy; InfillPlasticSolidCalculate computes results
    /// from both values.
    /// </summary>
    public int GetInfillPSolidEWUM(int layerIndex)
    {
        if (layerIndex != 0 || (Holder1753.dbya(this) | Holder1763.dbyc(this)) <= ConstantProvider.GetConstant(3))
        {
            return SingletonHolder3298.dmha(this);
        }
        return SingletonHolder3288.dmgy(this);
    }
}
}
