// Labelled stand-ins for the scrambled helper classes that SettingsDB calls: their member names
// show nothing of what they compute, so each call throws NotSupportedException naming the member
// (see HiddenMember in src/HiddenValues.cs). Holders whose name and callers show what they do are
// written for real, each with a doc line saying what its callers show.

using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;

/// <summary>
/// The calculated profile of a session set.
/// </summary>
internal static class SingletonHolder2975
{
    public static ProfilePP GetSettings(SessionSet set) => set.Profile;
}

/// <summary>
/// A line width in micrometres that the brim, support and retract sizes are measured in; which
/// profile width it reads is not shown by any caller.
/// </summary>
internal static class DistanceProvider
{
    public static int GetDistance(ProfileTotal profile) => throw HiddenMember.Of("DistanceProvider.GetDistance");
}

// Scrambled helpers that ProfilePP calls. The slot selectors, whose Calculate method names the
// session slot they read, return that slot; the rest read or set settings and constants whose
// meaning no caller shows: each returns dynamic so the one stand-in shape serves every call site,
// and throws naming itself.

internal static partial class BoundsA
{
    public static dynamic cuhc(params object[] args) => throw HiddenMember.Of("BoundsA.cuhc");
}

internal static partial class BoundsB
{
    public static dynamic cuhe(params object[] args) => throw HiddenMember.Of("BoundsB.cuhe");
}

internal static partial class CompositeVolumeCalculator
{
    public static dynamic dpds(params object[] args) => throw HiddenMember.Of("CompositeVolumeCalculator.dpds");
}

internal static partial class ExtruderNumberReader
{
    public static dynamic dazy(params object[] args) => throw HiddenMember.Of("ExtruderNumberReader.dazy");
}

/// <summary>
/// ProfilePP keeps its result as the IExtruder of a plastic or composite slot (cast to
/// ExtruderPSettings/ExtruderCSettings, beside the slot's material): the slot's extruder.
/// </summary>
internal static partial class ExtruderResolver
{
    public static IExtruder dbac(ISEMPP slot) => slot is ISEMPPPlastic plastic ? plastic.Extruder : ((ISEMPPComposite)slot).Extruder;
}

internal static partial class ExtruderSettingsProvider
{
    public static dynamic dbag(params object[] args) => throw HiddenMember.Of("ExtruderSettingsProvider.dbag");
}

internal static partial class ExtruderSettingsReader2
{
    public static dynamic dhgs(params object[] args) => throw HiddenMember.Of("ExtruderSettingsReader2.dhgs");
}

internal static partial class Holder1093
{
    public static dynamic dbsy(params object[] args) => throw HiddenMember.Of("Holder1093.dbsy");
}

internal static partial class Holder1723
{
    public static dynamic dbxu(params object[] args) => throw HiddenMember.Of("Holder1723.dbxu");
}

internal static partial class Holder1753
{
    public static dynamic dbya(params object[] args) => throw HiddenMember.Of("Holder1753.dbya");
}

internal static partial class Holder1763
{
    public static dynamic dbyc(params object[] args) => throw HiddenMember.Of("Holder1763.dbyc");
}

internal static partial class Holder2603
{
    public static dynamic dceo(params object[] args) => throw HiddenMember.Of("Holder2603.dceo");
}

internal static partial class Holder2833
{
    public static dynamic dcgi(params object[] args) => throw HiddenMember.Of("Holder2833.dcgi");
}

internal static partial class Holder2853
{
    public static dynamic dcgm(params object[] args) => throw HiddenMember.Of("Holder2853.dcgm");
}

internal static partial class Holder2973
{
    public static dynamic dchk(params object[] args) => throw HiddenMember.Of("Holder2973.dchk");
}

internal static partial class Holder2983
{
    public static dynamic dchm(params object[] args) => throw HiddenMember.Of("Holder2983.dchm");
}

internal static partial class Holder3043
{
    public static dynamic dchy(params object[] args) => throw HiddenMember.Of("Holder3043.dchy");
}

internal static partial class Holder3053
{
    public static dynamic dcia(params object[] args) => throw HiddenMember.Of("Holder3053.dcia");
}

internal static partial class Holder3123
{
    public static dynamic dcio(params object[] args) => throw HiddenMember.Of("Holder3123.dcio");
}

internal static partial class Holder3133
{
    public static dynamic dciq(params object[] args) => throw HiddenMember.Of("Holder3133.dciq");
}

internal static partial class Holder3193
{
    public static dynamic dcjc(params object[] args) => throw HiddenMember.Of("Holder3193.dcjc");
}

internal static partial class Holder3253
{
    public static dynamic dcjo(params object[] args) => throw HiddenMember.Of("Holder3253.dcjo");
}

internal static partial class Holder3263
{
    public static dynamic dcjq(params object[] args) => throw HiddenMember.Of("Holder3263.dcjq");
}

internal static partial class Holder3333
{
    public static dynamic dcke(params object[] args) => throw HiddenMember.Of("Holder3333.dcke");
}

internal static partial class Holder3343
{
    public static dynamic dckg(params object[] args) => throw HiddenMember.Of("Holder3343.dckg");
}

internal static partial class Holder3403
{
    public static dynamic dcks(params object[] args) => throw HiddenMember.Of("Holder3403.dcks");
}

internal static partial class Holder3583
{
    public static dynamic dcmc(params object[] args) => throw HiddenMember.Of("Holder3583.dcmc");
}

internal static partial class Holder4063
{
    public static dynamic dcpu(params object[] args) => throw HiddenMember.Of("Holder4063.dcpu");
}

internal static partial class PlasticTotalsCalculator
{
    public static dynamic dhua(params object[] args) => throw HiddenMember.Of("PlasticTotalsCalculator.dhua");
}

/// <summary>
/// ProfilePP keeps its result as the IMaterial of a plastic or composite slot (cast to
/// PlasticSettings/CompositeSettings, beside the slot's extruder): the slot's material.
/// </summary>
internal static partial class SingletonHolder1058
{
    public static IMaterial dlpu(ISEMPP slot) => slot is ISEMPPPlastic plastic ? plastic.Plastic : ((ISEMPPComposite)slot).Composite;
}

internal static partial class SingletonHolder1067
{
    public static dynamic cveq(params object[] args) => throw HiddenMember.Of("SingletonHolder1067.cveq");
}

internal static partial class SingletonHolder1068
{
    public static dynamic dlpw(params object[] args) => throw HiddenMember.Of("SingletonHolder1068.dlpw");
}

internal static partial class SingletonHolder1077
{
    public static dynamic cves(params object[] args) => throw HiddenMember.Of("SingletonHolder1077.cves");
}

internal static partial class SingletonHolder1078
{
    public static dynamic dlpy(params object[] args) => throw HiddenMember.Of("SingletonHolder1078.dlpy");
}

internal static partial class SingletonHolder1087
{
    public static dynamic cveu(params object[] args) => throw HiddenMember.Of("SingletonHolder1087.cveu");
}

internal static partial class SingletonHolder1097
{
    public static dynamic cvew(params object[] args) => throw HiddenMember.Of("SingletonHolder1097.cvew");
}

internal static partial class SingletonHolder1118
{
    public static dynamic dlqg(params object[] args) => throw HiddenMember.Of("SingletonHolder1118.dlqg");
}

internal static partial class SingletonHolder1617
{
    public static dynamic cviw(params object[] args) => throw HiddenMember.Of("SingletonHolder1617.cviw");
}

internal static partial class SingletonHolder1867
{
    public static dynamic cvku(params object[] args) => throw HiddenMember.Of("SingletonHolder1867.cvku");
}

internal static partial class SingletonHolder3288
{
    public static dynamic dmgy(params object[] args) => throw HiddenMember.Of("SingletonHolder3288.dmgy");
}

internal static partial class SingletonHolder3298
{
    public static dynamic dmha(params object[] args) => throw HiddenMember.Of("SingletonHolder3298.dmha");
}

internal static partial class SingletonHolder3345
{
    public static dynamic byvo(params object[] args) => throw HiddenMember.Of("SingletonHolder3345.byvo");
}

internal static partial class SingletonHolder3355
{
    public static dynamic byvq(params object[] args) => throw HiddenMember.Of("SingletonHolder3355.byvq");
}

internal static partial class SingletonHolder3375
{
    public static dynamic byvu(params object[] args) => throw HiddenMember.Of("SingletonHolder3375.byvu");
}

internal static partial class SingletonHolder3385
{
    public static dynamic byvw(params object[] args) => throw HiddenMember.Of("SingletonHolder3385.byvw");
}

internal static partial class SingletonHolder3395
{
    public static dynamic byvy(params object[] args) => throw HiddenMember.Of("SingletonHolder3395.byvy");
}

internal static partial class SingletonHolder3405
{
    public static dynamic bywa(params object[] args) => throw HiddenMember.Of("SingletonHolder3405.bywa");
}

internal static partial class SingletonHolder3425
{
    public static dynamic bywe(params object[] args) => throw HiddenMember.Of("SingletonHolder3425.bywe");
}

internal static partial class SingletonHolder4417
{
    public static dynamic cwek(params object[] args) => throw HiddenMember.Of("SingletonHolder4417.cwek");
}

internal static partial class SingletonHolder4477
{
    public static dynamic cwew(params object[] args) => throw HiddenMember.Of("SingletonHolder4477.cwew");
}

internal static partial class SingletonHolder4487
{
    public static dynamic cwey(params object[] args) => throw HiddenMember.Of("SingletonHolder4487.cwey");
}

internal static partial class StaticSlot096
{
    public static dynamic ddiu(params object[] args) => throw HiddenMember.Of("StaticSlot096.ddiu");
}

internal static partial class aggy
{
    public static dynamic eecl(params object[] args) => throw HiddenMember.Of("aggy.eecl");
}

internal static partial class aggz
{
    public static dynamic eecn(params object[] args) => throw HiddenMember.Of("aggz.eecn");
}

internal static partial class agha
{
    public static dynamic eecp(params object[] args) => throw HiddenMember.Of("agha.eecp");
}

internal static partial class aghb
{
    public static dynamic eecr(params object[] args) => throw HiddenMember.Of("aghb.eecr");
}

internal static partial class aghc
{
    public static dynamic eect(params object[] args) => throw HiddenMember.Of("aghc.eect");
}

internal static partial class aghd
{
    public static dynamic eecv(params object[] args) => throw HiddenMember.Of("aghd.eecv");
}

internal static partial class aghe
{
    public static dynamic eecx(params object[] args) => throw HiddenMember.Of("aghe.eecx");
}

internal static partial class aghf
{
    public static dynamic eecz(params object[] args) => throw HiddenMember.Of("aghf.eecz");
}

internal static partial class aghg
{
    public static dynamic eedb(params object[] args) => throw HiddenMember.Of("aghg.eedb");
}

internal static partial class aghh
{
    public static dynamic eedd(params object[] args) => throw HiddenMember.Of("aghh.eedd");
}

internal static partial class aghi
{
    public static dynamic eedf(params object[] args) => throw HiddenMember.Of("aghi.eedf");
}

internal static partial class aghj
{
    public static dynamic eedh(params object[] args) => throw HiddenMember.Of("aghj.eedh");
}

internal static partial class aghk
{
    public static dynamic eedj(params object[] args) => throw HiddenMember.Of("aghk.eedj");
}

internal static partial class aghl
{
    public static dynamic eedl(params object[] args) => throw HiddenMember.Of("aghl.eedl");
}

internal static partial class aghm
{
    public static dynamic eedn(params object[] args) => throw HiddenMember.Of("aghm.eedn");
}

internal static partial class aghn
{
    public static dynamic eedp(params object[] args) => throw HiddenMember.Of("aghn.eedp");
}

internal static partial class agho
{
    public static dynamic eedr(params object[] args) => throw HiddenMember.Of("agho.eedr");
}

internal static partial class aghp
{
    public static dynamic eedt(params object[] args) => throw HiddenMember.Of("aghp.eedt");
}

internal static partial class aghq
{
    public static dynamic eedv(params object[] args) => throw HiddenMember.Of("aghq.eedv");
}

internal static partial class aghr
{
    public static dynamic eedx(params object[] args) => throw HiddenMember.Of("aghr.eedx");
}

internal static partial class aghs
{
    public static dynamic eedz(params object[] args) => throw HiddenMember.Of("aghs.eedz");
}

internal static partial class aght
{
    public static dynamic eeeb(params object[] args) => throw HiddenMember.Of("aght.eeeb");
}

internal static partial class aghu
{
    public static dynamic eeed(params object[] args) => throw HiddenMember.Of("aghu.eeed");
}

internal static partial class aghv
{
    public static dynamic eeef(params object[] args) => throw HiddenMember.Of("aghv.eeef");
}

internal static partial class aghw
{
    public static dynamic eeeh(params object[] args) => throw HiddenMember.Of("aghw.eeeh");
}

internal static partial class aghx
{
    public static dynamic eeej(params object[] args) => throw HiddenMember.Of("aghx.eeej");
}

internal static partial class aghy
{
    public static dynamic eeel(params object[] args) => throw HiddenMember.Of("aghy.eeel");
}

internal static partial class aghz
{
    public static dynamic eeen(params object[] args) => throw HiddenMember.Of("aghz.eeen");
}

internal static partial class agia
{
    public static dynamic eeep(params object[] args) => throw HiddenMember.Of("agia.eeep");
}

internal static partial class agib
{
    public static dynamic eeer(params object[] args) => throw HiddenMember.Of("agib.eeer");
}

internal static partial class agic
{
    public static dynamic eeet(params object[] args) => throw HiddenMember.Of("agic.eeet");
}

internal static partial class agid
{
    public static dynamic eeev(params object[] args) => throw HiddenMember.Of("agid.eeev");
}

internal static partial class agie
{
    public static dynamic eeex(params object[] args) => throw HiddenMember.Of("agie.eeex");
}

/// <summary>BrimCalculate reads the extruder and plastic of its slot: the session's BrimSlot.</summary>
internal static partial class agif
{
    public static ISEMPPPlastic eeez(ISessionPP session) => session.BrimSlot;
}

internal static partial class agig
{
    public static dynamic eefb(params object[] args) => throw HiddenMember.Of("agig.eefb");
}

internal static partial class agih
{
    public static dynamic eefd(params object[] args) => throw HiddenMember.Of("agih.eefd");
}

internal static partial class agii
{
    public static dynamic eeff(params object[] args) => throw HiddenMember.Of("agii.eeff");
}

internal static partial class agij
{
    public static dynamic eefh(params object[] args) => throw HiddenMember.Of("agij.eefh");
}

internal static partial class agik
{
    public static dynamic eefj(params object[] args) => throw HiddenMember.Of("agik.eefj");
}

internal static partial class agil
{
    public static dynamic eefl(params object[] args) => throw HiddenMember.Of("agil.eefl");
}

internal static partial class agim
{
    public static dynamic eefn(params object[] args) => throw HiddenMember.Of("agim.eefn");
}

internal static partial class agin
{
    public static dynamic eefp(params object[] args) => throw HiddenMember.Of("agin.eefp");
}

internal static partial class agio
{
    public static dynamic eefr(params object[] args) => throw HiddenMember.Of("agio.eefr");
}

/// <summary>InfillPlasticCellularCalculate reads the extruder and plastic of its slot: the session's InfillPlasticCellularSlot.</summary>
internal static partial class agip
{
    public static ISEMPPPlastic eeft(ISessionPP session) => session.InfillPlasticCellularSlot;
}

internal static partial class agiq
{
    public static dynamic eefv(params object[] args) => throw HiddenMember.Of("agiq.eefv");
}

internal static partial class agir
{
    public static dynamic eefx(params object[] args) => throw HiddenMember.Of("agir.eefx");
}

internal static partial class agis
{
    public static dynamic eefz(params object[] args) => throw HiddenMember.Of("agis.eefz");
}

internal static partial class agit
{
    public static dynamic eegb(params object[] args) => throw HiddenMember.Of("agit.eegb");
}

internal static partial class agiu
{
    public static dynamic eegd(params object[] args) => throw HiddenMember.Of("agiu.eegd");
}

internal static partial class agiv
{
    public static dynamic eegf(params object[] args) => throw HiddenMember.Of("agiv.eegf");
}

internal static partial class agiw
{
    public static dynamic eegh(params object[] args) => throw HiddenMember.Of("agiw.eegh");
}

internal static partial class agix
{
    public static dynamic eegj(params object[] args) => throw HiddenMember.Of("agix.eegj");
}

/// <summary>SolidSkinCalculate, InfillPlasticSolidCalculate and InfillPlasticMicroCalculate read the extruder and plastic of its slot: the session's InfillSolidSlot.</summary>
internal static partial class agiy
{
    public static ISEMPPPlastic eegl(ISessionPP session) => session.InfillSolidSlot;
}

internal static partial class agiz
{
    public static dynamic eegn(params object[] args) => throw HiddenMember.Of("agiz.eegn");
}

internal static partial class agja
{
    public static dynamic eegp(params object[] args) => throw HiddenMember.Of("agja.eegp");
}

internal static partial class agjb
{
    public static dynamic eegr(params object[] args) => throw HiddenMember.Of("agjb.eegr");
}

internal static partial class agjc
{
    public static dynamic eegt(params object[] args) => throw HiddenMember.Of("agjc.eegt");
}

internal static partial class agjd
{
    public static dynamic eegv(params object[] args) => throw HiddenMember.Of("agjd.eegv");
}

internal static partial class agje
{
    public static dynamic eegx(params object[] args) => throw HiddenMember.Of("agje.eegx");
}

internal static partial class agjf
{
    public static dynamic eegz(params object[] args) => throw HiddenMember.Of("agjf.eegz");
}

internal static partial class agjg
{
    public static dynamic eehb(params object[] args) => throw HiddenMember.Of("agjg.eehb");
}

internal static partial class agjh
{
    public static dynamic eehd(params object[] args) => throw HiddenMember.Of("agjh.eehd");
}

internal static partial class agji
{
    public static dynamic eehf(params object[] args) => throw HiddenMember.Of("agji.eehf");
}

internal static partial class agjj
{
    public static dynamic eehh(params object[] args) => throw HiddenMember.Of("agjj.eehh");
}

internal static partial class agjk
{
    public static dynamic eehj(params object[] args) => throw HiddenMember.Of("agjk.eehj");
}

internal static partial class agjl
{
    public static dynamic eehl(params object[] args) => throw HiddenMember.Of("agjl.eehl");
}

internal static partial class agjm
{
    public static dynamic eehn(params object[] args) => throw HiddenMember.Of("agjm.eehn");
}

internal static partial class agjn
{
    public static dynamic eehp(params object[] args) => throw HiddenMember.Of("agjn.eehp");
}

internal static partial class agjo
{
    public static dynamic eehr(params object[] args) => throw HiddenMember.Of("agjo.eehr");
}

internal static partial class agjp
{
    public static dynamic eeht(params object[] args) => throw HiddenMember.Of("agjp.eeht");
}

internal static partial class agjq
{
    public static dynamic eehv(params object[] args) => throw HiddenMember.Of("agjq.eehv");
}

internal static partial class agjr
{
    public static dynamic eehx(params object[] args) => throw HiddenMember.Of("agjr.eehx");
}

internal static partial class agjs
{
    public static dynamic eehz(params object[] args) => throw HiddenMember.Of("agjs.eehz");
}

internal static partial class agjt
{
    public static dynamic eeib(params object[] args) => throw HiddenMember.Of("agjt.eeib");
}

internal static partial class agju
{
    public static dynamic eeid(params object[] args) => throw HiddenMember.Of("agju.eeid");
}

internal static partial class agjv
{
    public static dynamic eeif(params object[] args) => throw HiddenMember.Of("agjv.eeif");
}

internal static partial class agjw
{
    public static dynamic eeih(params object[] args) => throw HiddenMember.Of("agjw.eeih");
}

internal static partial class agjx
{
    public static dynamic eeij(params object[] args) => throw HiddenMember.Of("agjx.eeij");
}

internal static partial class agjy
{
    public static dynamic eeil(params object[] args) => throw HiddenMember.Of("agjy.eeil");
}

internal static partial class agjz
{
    public static dynamic eein(params object[] args) => throw HiddenMember.Of("agjz.eein");
}

internal static partial class agka
{
    public static dynamic eeip(params object[] args) => throw HiddenMember.Of("agka.eeip");
}

internal static partial class agkb
{
    public static dynamic eeir(params object[] args) => throw HiddenMember.Of("agkb.eeir");
}

internal static partial class agkc
{
    public static dynamic eeit(params object[] args) => throw HiddenMember.Of("agkc.eeit");
}

internal static partial class agkd
{
    public static dynamic eeiv(params object[] args) => throw HiddenMember.Of("agkd.eeiv");
}

internal static partial class agke
{
    public static dynamic eeix(params object[] args) => throw HiddenMember.Of("agke.eeix");
}

internal static partial class agkf
{
    public static dynamic eeiz(params object[] args) => throw HiddenMember.Of("agkf.eeiz");
}

internal static partial class agkg
{
    public static dynamic eejb(params object[] args) => throw HiddenMember.Of("agkg.eejb");
}

internal static partial class agkh
{
    public static dynamic eejd(params object[] args) => throw HiddenMember.Of("agkh.eejd");
}

internal static partial class agki
{
    public static dynamic eejf(params object[] args) => throw HiddenMember.Of("agki.eejf");
}

internal static partial class agkj
{
    public static dynamic eejh(params object[] args) => throw HiddenMember.Of("agkj.eejh");
}

/// <summary>InfillFiberCellularCalculate and InfillFiberSolidCalculate read the composite and its extruder from its slot: the session's InfillFiberSlot.</summary>
internal static partial class agkk
{
    public static ISEMPPComposite eejj(ISessionPP session) => session.InfillFiberSlot;
}

internal static partial class agkl
{
    public static dynamic eejl(params object[] args) => throw HiddenMember.Of("agkl.eejl");
}

internal static partial class agkm
{
    public static dynamic eejn(params object[] args) => throw HiddenMember.Of("agkm.eejn");
}

internal static partial class agkn
{
    public static dynamic eejp(params object[] args) => throw HiddenMember.Of("agkn.eejp");
}

internal static partial class agko
{
    public static dynamic eejr(params object[] args) => throw HiddenMember.Of("agko.eejr");
}

internal static partial class agkp
{
    public static dynamic eejt(params object[] args) => throw HiddenMember.Of("agkp.eejt");
}

internal static partial class agkq
{
    public static dynamic eejv(params object[] args) => throw HiddenMember.Of("agkq.eejv");
}

internal static partial class agkr
{
    public static dynamic eejx(params object[] args) => throw HiddenMember.Of("agkr.eejx");
}

internal static partial class agks
{
    public static dynamic eejz(params object[] args) => throw HiddenMember.Of("agks.eejz");
}

internal static partial class agkt
{
    public static dynamic eekb(params object[] args) => throw HiddenMember.Of("agkt.eekb");
}

internal static partial class agku
{
    public static dynamic eekd(params object[] args) => throw HiddenMember.Of("agku.eekd");
}

internal static partial class agkv
{
    public static dynamic eekf(params object[] args) => throw HiddenMember.Of("agkv.eekf");
}

internal static partial class agkw
{
    public static dynamic eekh(params object[] args) => throw HiddenMember.Of("agkw.eekh");
}

internal static partial class agkx
{
    public static dynamic eekj(params object[] args) => throw HiddenMember.Of("agkx.eekj");
}

internal static partial class agky
{
    public static dynamic eekl(params object[] args) => throw HiddenMember.Of("agky.eekl");
}

internal static partial class agkz
{
    public static dynamic eekn(params object[] args) => throw HiddenMember.Of("agkz.eekn");
}

internal static partial class agla
{
    public static dynamic eekp(params object[] args) => throw HiddenMember.Of("agla.eekp");
}

internal static partial class aglb
{
    public static dynamic eekr(params object[] args) => throw HiddenMember.Of("aglb.eekr");
}

internal static partial class aglc
{
    public static dynamic eekt(params object[] args) => throw HiddenMember.Of("aglc.eekt");
}

/// <summary>Inset0PlasticCalculate reads the extruder and plastic of its slot: the session's Inset0Slot.</summary>
internal static partial class agld
{
    public static ISEMPPPlastic eekv(ISessionPP session) => session.Inset0Slot;
}

internal static partial class agle
{
    public static dynamic eekx(params object[] args) => throw HiddenMember.Of("agle.eekx");
}

internal static partial class aglf
{
    public static dynamic eekz(params object[] args) => throw HiddenMember.Of("aglf.eekz");
}

internal static partial class aglg
{
    public static dynamic eelb(params object[] args) => throw HiddenMember.Of("aglg.eelb");
}

internal static partial class aglh
{
    public static dynamic eeld(params object[] args) => throw HiddenMember.Of("aglh.eeld");
}

internal static partial class agli
{
    public static dynamic eelf(params object[] args) => throw HiddenMember.Of("agli.eelf");
}

internal static partial class aglj
{
    public static dynamic eelh(params object[] args) => throw HiddenMember.Of("aglj.eelh");
}

internal static partial class aglk
{
    public static dynamic eelj(params object[] args) => throw HiddenMember.Of("aglk.eelj");
}

internal static partial class agll
{
    public static dynamic eell(params object[] args) => throw HiddenMember.Of("agll.eell");
}

internal static partial class aglm
{
    public static dynamic eeln(params object[] args) => throw HiddenMember.Of("aglm.eeln");
}

internal static partial class agln
{
    public static dynamic eelp(params object[] args) => throw HiddenMember.Of("agln.eelp");
}

/// <summary>InsetFiberCalculate reads the composite and its extruder from its slot: the session's InsetFiberSlot.</summary>
internal static partial class aglo
{
    public static ISEMPPComposite eelr(ISessionPP session) => session.InsetFiberSlot;
}

internal static partial class aglp
{
    public static dynamic eelt(params object[] args) => throw HiddenMember.Of("aglp.eelt");
}

internal static partial class aglq
{
    public static dynamic eelv(params object[] args) => throw HiddenMember.Of("aglq.eelv");
}

internal static partial class aglr
{
    public static dynamic eelx(params object[] args) => throw HiddenMember.Of("aglr.eelx");
}

internal static partial class agls
{
    public static dynamic eelz(params object[] args) => throw HiddenMember.Of("agls.eelz");
}

internal static partial class aglt
{
    public static dynamic eemb(params object[] args) => throw HiddenMember.Of("aglt.eemb");
}

internal static partial class aglu
{
    public static dynamic eemd(params object[] args) => throw HiddenMember.Of("aglu.eemd");
}

internal static partial class aglv
{
    public static dynamic eemf(params object[] args) => throw HiddenMember.Of("aglv.eemf");
}

/// <summary>InsetXPlasticCalculate reads the extruder and plastic of its slot: the session's InsetPlasticSlot.</summary>
internal static partial class aglw
{
    public static ISEMPPPlastic eemh(ISessionPP session) => session.InsetPlasticSlot;
}

internal static partial class aglx
{
    public static dynamic eemj(params object[] args) => throw HiddenMember.Of("aglx.eemj");
}

internal static partial class agly
{
    public static dynamic eeml(params object[] args) => throw HiddenMember.Of("agly.eeml");
}

internal static partial class aglz
{
    public static dynamic eemn(params object[] args) => throw HiddenMember.Of("aglz.eemn");
}

internal static partial class agma
{
    public static dynamic eemp(params object[] args) => throw HiddenMember.Of("agma.eemp");
}

internal static partial class agmb
{
    public static dynamic eemr(params object[] args) => throw HiddenMember.Of("agmb.eemr");
}

internal static partial class agmc
{
    public static dynamic eemt(params object[] args) => throw HiddenMember.Of("agmc.eemt");
}

internal static partial class agmd
{
    public static dynamic eemv(params object[] args) => throw HiddenMember.Of("agmd.eemv");
}

internal static partial class agme
{
    public static dynamic eemx(params object[] args) => throw HiddenMember.Of("agme.eemx");
}

internal static partial class agmf
{
    public static dynamic eemz(params object[] args) => throw HiddenMember.Of("agmf.eemz");
}

internal static partial class agmg
{
    public static dynamic eenb(params object[] args) => throw HiddenMember.Of("agmg.eenb");
}

/// <summary>SkirtCalculate reads the extruder and plastic of its slot: the session's SkirtSlot.</summary>
internal static partial class agmh
{
    public static ISEMPPPlastic eend(ISessionPP session) => session.SkirtSlot;
}

internal static partial class agmi
{
    public static dynamic eenf(params object[] args) => throw HiddenMember.Of("agmi.eenf");
}

internal static partial class agmj
{
    public static dynamic eenh(params object[] args) => throw HiddenMember.Of("agmj.eenh");
}

internal static partial class agmk
{
    public static dynamic eenj(params object[] args) => throw HiddenMember.Of("agmk.eenj");
}

internal static partial class agml
{
    public static dynamic eenl(params object[] args) => throw HiddenMember.Of("agml.eenl");
}

internal static partial class agmm
{
    public static dynamic eenn(params object[] args) => throw HiddenMember.Of("agmm.eenn");
}

/// <summary>SupportCalculate reads "the regular support source" from it: the session's SupportSlot.</summary>
internal static partial class agmn
{
    public static ISEMPPPlastic eenp(ISessionPP session) => session.SupportSlot;
}

/// <summary>SupportCalculate: "the interface material and its extruder come from" it: the session's InterfaceSupportSlot.</summary>
internal static partial class agmo
{
    public static ISEMPPPlastic eenr(ISessionPP session) => session.InterfaceSupportSlot;
}

internal static partial class agmp
{
    public static dynamic eent(params object[] args) => throw HiddenMember.Of("agmp.eent");
}

internal static partial class agmq
{
    public static dynamic eenv(params object[] args) => throw HiddenMember.Of("agmq.eenv");
}

internal static partial class agmr
{
    public static dynamic eenx(params object[] args) => throw HiddenMember.Of("agmr.eenx");
}

internal static partial class agms
{
    public static dynamic eenz(params object[] args) => throw HiddenMember.Of("agms.eenz");
}

internal static partial class agmt
{
    public static dynamic eeob(params object[] args) => throw HiddenMember.Of("agmt.eeob");
}

internal static partial class agmu
{
    public static dynamic eeod(params object[] args) => throw HiddenMember.Of("agmu.eeod");
}

internal static partial class agmv
{
    public static dynamic eeof(params object[] args) => throw HiddenMember.Of("agmv.eeof");
}

internal static partial class agmw
{
    public static dynamic eeoh(params object[] args) => throw HiddenMember.Of("agmw.eeoh");
}

internal static partial class agmx
{
    public static dynamic eeoj(params object[] args) => throw HiddenMember.Of("agmx.eeoj");
}

internal static partial class agmy
{
    public static dynamic eeol(params object[] args) => throw HiddenMember.Of("agmy.eeol");
}

internal static partial class agmz
{
    public static dynamic eeon(params object[] args) => throw HiddenMember.Of("agmz.eeon");
}

internal static partial class agna
{
    public static dynamic eeop(params object[] args) => throw HiddenMember.Of("agna.eeop");
}

internal static partial class agnb
{
    public static dynamic eeor(params object[] args) => throw HiddenMember.Of("agnb.eeor");
}

internal static partial class agnc
{
    public static dynamic eeot(params object[] args) => throw HiddenMember.Of("agnc.eeot");
}

internal static partial class agnd
{
    public static dynamic eeov(params object[] args) => throw HiddenMember.Of("agnd.eeov");
}

internal static partial class mml
{
    public static dynamic cqoy(params object[] args) => throw HiddenMember.Of("mml.cqoy");
}

internal static partial class oou
{
    public static dynamic cuti(params object[] args) => throw HiddenMember.Of("oou.cuti");
}

internal static partial class rob
{
    public static dynamic dari(params object[] args) => throw HiddenMember.Of("rob.dari");
}

internal static partial class rod
{
    public static dynamic darm(params object[] args) => throw HiddenMember.Of("rod.darm");
}

internal static partial class rox
{
    public static dynamic dasy(params object[] args) => throw HiddenMember.Of("rox.dasy");
}

internal static partial class rsv
{
    public static dynamic dbaw(params object[] args) => throw HiddenMember.Of("rsv.dbaw");
}

internal static partial class vll
{
    public static dynamic dill(params object[] args) => throw HiddenMember.Of("vll.dill");
}

internal static partial class vpd
{
    public static dynamic disw(params object[] args) => throw HiddenMember.Of("vpd.disw");
}

internal static partial class xtw
{
    public static dynamic dncg(params object[] args) => throw HiddenMember.Of("xtw.dncg");
}

internal static partial class yum
{
    public static dynamic dpdm(params object[] args) => throw HiddenMember.Of("yum.dpdm");
}

internal static partial class yuq
{
    public static dynamic dpdu(params object[] args) => throw HiddenMember.Of("yuq.dpdu");
}
