/*
 * Holds a large fixed set of on/off switches as plain boolean state. There are 842 private bool
 * fields, and each is read and written by exactly one public property whose name is the field name
 * in upper case. No member here validates, derives or combines values. Every flag therefore starts
 * false on a new instance and changes only when its own setter is called. Because the type is a
 * record, the compiler-generated equality, hash code, ToString and with-copy all take in every one
 * of these fields, so each flag is part of a profile's value.
 */
namespace Aura.Models.DTO.Settings;

/// <summary>
/// A <see cref="ProfileDTO"/> defines a dynamic profile for a product. The object contains lots of boolean settings that can be enabled or disabled depending of a product is enabled or not.
/// Example 1: The profile's <see cref="GetProductNames"/> returns <c>Lab</c>, which would mean that a scan feature for a specific Lab product will only be displayed if the <see cref="ProfileDTO"/> is active. 
/// Example 2: The profile contains the <see cref="RZ"/> flag. A <c>True</c> means that the RingLight is switched on during the scanning, while <c>False</c> means that it's not lit. 
/// </summary>
public partial record ProfileDTO
{
    /// <summary>
    /// Backing store for RZ. Like every field in this block it is private, and in the shown code
    /// only its matching property touches it, so from outside the record the flag is reached
    /// through that property. The runtime zero-initializes bool fields, so rz is false on a freshly
    /// created instance until RZ is assigned. There is no separate unset state: a false read cannot
    /// tell an explicit false from a flag that was never touched.
    /// </summary>
    private bool rz;
    /// <summary>
    /// Starts the two-letter run from sa to zz, which follows the alphabet without gaps. Eight
    /// leading letters times 26 gives 208 fields, and rz above makes 209 two-letter flags. The
    /// fields are declared in the same order as the properties further down, so a field's place in
    /// this list matches its property's place there.
    /// </summary>
    private bool sa;
    private bool sb;
    private bool sc;
    private bool sd;
    private bool se;
    private bool sf;
    private bool sg;
    private bool sh;
    private bool si;
    private bool sj;
    private bool sk;
    private bool sl;
    private bool sm;
    private bool sn;
    private bool so;
    private bool sp;
    private bool sq;
    private bool sr;
    private bool ss;
    private bool st;
    private bool su;
    private bool sv;
    private bool sw;
    private bool sx;
    private bool sy;
    private bool sz;
    private bool ta;
    private bool tb;
    /// <summary>
    /// Worked example of the defaults: a profile created with new ProfileDTO() and then given SA =
    /// true and TC = true reports true from exactly those two properties. It reports false from the
    /// other 840, because no setter touches any field but its own.
    /// </summary>
    private bool tc;
    private bool td;
    private bool te;
    private bool tf;
    private bool tg;
    private bool th;
    private bool ti;
    private bool tj;
    private bool tk;
    private bool tl;
    private bool tm;
    private bool tn;
    private bool to;
    private bool tp;
    private bool tq;
    private bool tr;
    private bool ts;
    private bool tt;
    private bool tu;
    private bool tv;
    private bool tw;
    private bool tx;
    private bool ty;
    private bool tz;
    /// <summary>
    /// ua is the last field whose property carries a descriptive summary. From ub on, the
    /// properties have none, and the shared letters of field and property are the only link between
    /// the two.
    /// </summary>
    private bool ua;
    private bool ub;
    private bool uc;
    private bool ud;
    private bool ue;
    private bool uf;
    private bool ug;
    private bool uh;
    private bool ui;
    private bool uj;
    private bool uk;
    private bool ul;
    private bool um;
    private bool un;
    private bool uo;
    private bool up;
    private bool uq;
    private bool ur;
    private bool us;
    private bool ut;
    private bool uu;
    private bool uv;
    private bool uw;
    private bool ux;
    private bool uy;
    private bool uz;
    private bool va;
    private bool vb;
    private bool vc;
    private bool vd;
    private bool ve;
    private bool vf;
    private bool vg;
    private bool vh;
    private bool vi;
    private bool vj;
    private bool vk;
    private bool vl;
    private bool vm;
    private bool vn;
    private bool vo;
    private bool vp;
    private bool vq;
    private bool vr;
    private bool vs;
    private bool vt;
    private bool vu;
    private bool vv;
    private bool vw;
    private bool vx;
    private bool vy;
    private bool vz;
    private bool wa;
    private bool wb;
    private bool wc;
    private bool wd;
    private bool we;
    private bool wf;
    private bool wg;
    private bool wh;
    private bool wi;
    private bool wj;
    private bool wk;
    private bool wl;
    private bool wm;
    private bool wn;
    private bool wo;
    private bool wp;
    private bool wq;
    private bool wr;
    private bool ws;
    private bool wt;
    private bool wu;
    private bool wv;
    private bool ww;
    private bool wx;
    private bool wy;
    private bool wz;
    private bool xa;
    private bool xb;
    private bool xc;
    private bool xd;
    private bool xe;
    private bool xf;
    private bool xg;
    private bool xh;
    private bool xi;
    private bool xj;
    private bool xk;
    private bool xl;
    private bool xm;
    private bool xn;
    private bool xo;
    private bool xp;
    private bool xq;
    private bool xr;
    private bool xs;
    private bool xt;
    private bool xu;
    private bool xv;
    private bool xw;
    private bool xx;
    private bool xy;
    private bool xz;
    private bool ya;
    private bool yb;
    private bool yc;
    private bool yd;
    private bool ye;
    private bool yf;
    private bool yg;
    private bool yh;
    private bool yi;
    private bool yj;
    private bool yk;
    private bool yl;
    private bool ym;
    private bool yn;
    private bool yo;
    private bool yp;
    private bool yq;
    private bool yr;
    private bool ys;
    private bool yt;
    private bool yu;
    private bool yv;
    private bool yw;
    private bool yx;
    private bool yy;
    private bool yz;
    private bool za;
    private bool zb;
    private bool zc;
    private bool zd;
    private bool ze;
    private bool zf;
    private bool zg;
    private bool zh;
    private bool zi;
    private bool zj;
    private bool zk;
    private bool zl;
    private bool zm;
    private bool zn;
    private bool zo;
    private bool zp;
    private bool zq;
    private bool zr;
    private bool zs;
    private bool zt;
    private bool zu;
    private bool zv;
    private bool zw;
    private bool zx;
    private bool zy;
    /// <summary>
    /// zz ends the two-letter run. Each bool field takes one byte in the object, so the 209
    /// two-letter flags add about 209 bytes to every instance. The whole block adds about 842
    /// bytes, and all of them are copied each time the record is copied.
    /// </summary>
    private bool zz;
    /// <summary>
    /// Begins the three-letter run, which follows the same alphabetical pattern and ends at ayk.
    /// Twenty-four full groups of 26, from aa to ax, plus 11 names in the ay group would give 635
    /// names. 633 are declared, for 842 fields in all.
    /// </summary>
    private bool aaa;
    private bool aab;
    private bool aac;
    private bool aad;
    private bool aae;
    private bool aaf;
    private bool aag;
    private bool aah;
    private bool aai;
    private bool aaj;
    private bool aak;
    private bool aal;
    private bool aam;
    private bool aan;
    private bool aao;
    private bool aap;
    private bool aaq;
    private bool aar;
    private bool aas;
    private bool aat;
    private bool aau;
    private bool aav;
    private bool aaw;
    private bool aax;
    private bool aay;
    private bool aaz;
    private bool aba;
    private bool abb;
    private bool abc;
    private bool abd;
    private bool abe;
    private bool abf;
    private bool abg;
    private bool abh;
    private bool abi;
    private bool abj;
    private bool abk;
    private bool abl;
    private bool abm;
    private bool abn;
    private bool abo;
    private bool abp;
    private bool abq;
    private bool abr;
    private bool abs;
    private bool abt;
    private bool abu;
    private bool abv;
    private bool abw;
    private bool abx;
    private bool aby;
    private bool abz;
    private bool aca;
    private bool acb;
    private bool acc;
    private bool acd;
    private bool ace;
    private bool acf;
    private bool acg;
    private bool ach;
    private bool aci;
    private bool acj;
    private bool ack;
    private bool acl;
    private bool acm;
    private bool acn;
    private bool aco;
    private bool acp;
    private bool acq;
    private bool acr;
    private bool acs;
    private bool act;
    private bool acu;
    private bool acv;
    private bool acw;
    private bool acx;
    private bool acy;
    private bool acz;
    private bool ada;
    private bool adb;
    private bool adc;
    private bool ade;
    private bool adf;
    private bool adg;
    private bool adh;
    private bool adi;
    private bool adj;
    private bool adk;
    private bool adl;
    private bool adm;
    private bool adn;
    private bool ado;
    private bool adp;
    private bool adq;
    private bool adr;
    private bool ads;
    private bool adt;
    private bool adu;
    private bool adv;
    private bool adw;
    private bool adx;
    private bool ady;
    private bool adz;
    private bool aea;
    private bool aeb;
    private bool aec;
    private bool aed;
    private bool aee;
    private bool aef;
    private bool aeg;
    private bool aeh;
    private bool aei;
    private bool aej;
    private bool aek;
    private bool ael;
    private bool aem;
    private bool aen;
    private bool aeo;
    private bool aep;
    private bool aeq;
    private bool aer;
    private bool aes;
    private bool aet;
    private bool aeu;
    private bool aev;
    private bool aew;
    private bool aex;
    private bool aey;
    private bool aez;
    private bool afa;
    private bool afb;
    private bool afc;
    private bool afd;
    private bool afe;
    private bool aff;
    private bool afg;
    private bool afh;
    private bool afi;
    private bool afj;
    private bool afk;
    private bool afl;
    private bool afm;
    private bool afn;
    private bool afo;
    private bool afp;
    private bool afq;
    private bool afr;
    private bool afs;
    private bool aft;
    private bool afu;
    private bool afv;
    private bool afw;
    private bool afx;
    private bool afy;
    private bool afz;
    private bool aga;
    private bool agb;
    private bool agc;
    private bool agd;
    private bool age;
    private bool agf;
    private bool agg;
    private bool agh;
    private bool agi;
    private bool agj;
    private bool agk;
    private bool agl;
    private bool agm;
    private bool agn;
    private bool ago;
    private bool agp;
    private bool agq;
    private bool agr;
    private bool ags;
    private bool agt;
    private bool agu;
    private bool agv;
    private bool agw;
    private bool agx;
    private bool agy;
    private bool agz;
    private bool aha;
    private bool ahb;
    private bool ahc;
    private bool ahd;
    private bool ahe;
    private bool ahf;
    private bool ahg;
    private bool ahh;
    private bool ahi;
    private bool ahj;
    private bool ahk;
    private bool ahl;
    private bool ahm;
    private bool ahn;
    private bool aho;
    private bool ahp;
    private bool ahq;
    private bool ahr;
    private bool ahs;
    private bool aht;
    private bool ahu;
    private bool ahv;
    private bool ahw;
    private bool ahx;
    private bool ahy;
    private bool ahz;
    private bool aia;
    private bool aib;
    private bool aic;
    private bool aid;
    private bool aie;
    private bool aif;
    private bool aig;
    private bool aih;
    private bool aii;
    private bool aij;
    private bool aik;
    private bool ail;
    private bool aim;
    private bool ain;
    private bool aio;
    private bool aip;
    private bool aiq;
    private bool air;
    private bool ais;
    private bool ait;
    private bool aiu;
    private bool aiv;
    private bool aiw;
    private bool aix;
    private bool aiy;
    private bool aiz;
    private bool aja;
    private bool ajb;
    private bool ajc;
    private bool ajd;
    private bool aje;
    private bool ajf;
    private bool ajg;
    private bool ajh;
    private bool aji;
    private bool ajj;
    private bool ajk;
    private bool ajl;
    private bool ajm;
    private bool ajn;
    private bool ajo;
    private bool ajp;
    private bool ajq;
    private bool ajr;
    private bool ajs;
    private bool ajt;
    private bool aju;
    private bool ajv;
    private bool ajw;
    private bool ajx;
    private bool ajy;
    private bool ajz;
    private bool aka;
    private bool akb;
    private bool akc;
    private bool akd;
    private bool ake;
    private bool akf;
    private bool akg;
    private bool akh;
    private bool aki;
    private bool akj;
    private bool akk;
    private bool akl;
    private bool akm;
    private bool akn;
    private bool ako;
    private bool akp;
    private bool akq;
    private bool akr;
    private bool aks;
    private bool akt;
    private bool aku;
    private bool akv;
    private bool akw;
    private bool akx;
    private bool aky;
    private bool akz;
    private bool ala;
    private bool alb;
    private bool alc;
    private bool ald;
    private bool ale;
    private bool alf;
    private bool alg;
    private bool alh;
    private bool ali;
    private bool alj;
    private bool alk;
    private bool all;
    private bool alm;
    private bool aln;
    private bool alo;
    private bool alp;
    private bool alq;
    private bool alr;
    private bool als;
    private bool alt;
    private bool alu;
    private bool alv;
    private bool alw;
    private bool alx;
    private bool aly;
    private bool alz;
    private bool ama;
    private bool amb;
    private bool amc;
    private bool amd;
    private bool ame;
    private bool amf;
    private bool amg;
    private bool amh;
    private bool ami;
    private bool amj;
    private bool amk;
    private bool aml;
    private bool amm;
    private bool amn;
    private bool amo;
    private bool amp;
    private bool amq;
    private bool amr;
    private bool ams;
    private bool amt;
    private bool amu;
    private bool amv;
    private bool amw;
    private bool amx;
    private bool amy;
    private bool amz;
    private bool ana;
    private bool anb;
    private bool anc;
    private bool ane;
    private bool anf;
    private bool ang;
    private bool anh;
    private bool ani;
    private bool anj;
    private bool ank;
    private bool anl;
    private bool anm;
    private bool ann;
    private bool ano;
    private bool anp;
    private bool anq;
    private bool anr;
    private bool ans;
    private bool ant;
    private bool anu;
    private bool anv;
    private bool anw;
    private bool anx;
    private bool any;
    private bool anz;
    private bool aoa;
    private bool aob;
    private bool aoc;
    private bool aod;
    private bool aoe;
    private bool aof;
    private bool aog;
    private bool aoh;
    private bool aoi;
    private bool aoj;
    private bool aok;
    private bool aol;
    private bool aom;
    private bool aon;
    private bool aoo;
    private bool aop;
    private bool aoq;
    private bool aor;
    private bool aos;
    private bool aot;
    private bool aou;
    private bool aov;
    private bool aow;
    private bool aox;
    private bool aoy;
    private bool aoz;
    private bool apa;
    private bool apb;
    private bool apc;
    private bool apd;
    private bool ape;
    private bool apf;
    private bool apg;
    private bool aph;
    private bool api;
    private bool apj;
    private bool apk;
    private bool apl;
    private bool apm;
    private bool apn;
    private bool apo;
    private bool app;
    private bool apq;
    private bool apr;
    private bool aps;
    private bool apt;
    private bool apu;
    private bool apv;
    private bool apw;
    private bool apx;
    private bool apy;
    private bool apz;
    private bool aqa;
    private bool aqb;
    private bool aqc;
    private bool aqd;
    private bool aqe;
    private bool aqf;
    private bool aqg;
    private bool aqh;
    private bool aqi;
    private bool aqj;
    private bool aqk;
    private bool aql;
    private bool aqm;
    private bool aqn;
    private bool aqo;
    private bool aqp;
    private bool aqq;
    private bool aqr;
    private bool aqs;
    private bool aqt;
    private bool aqu;
    private bool aqv;
    private bool aqw;
    private bool aqx;
    private bool aqy;
    private bool aqz;
    private bool ara;
    private bool arb;
    private bool arc;
    private bool ard;
    private bool are;
    private bool arf;
    private bool arg;
    private bool arh;
    private bool ari;
    private bool arj;
    private bool ark;
    private bool arl;
    private bool arm;
    private bool arn;
    private bool aro;
    private bool arp;
    private bool arq;
    private bool arr;
    private bool ars;
    private bool art;
    private bool aru;
    private bool arv;
    private bool arw;
    private bool arx;
    private bool ary;
    private bool arz;
    private bool asa;
    private bool asb;
    private bool asc;
    private bool asd;
    private bool ase;
    private bool asf;
    private bool asg;
    private bool ash;
    private bool asi;
    private bool asj;
    private bool ask;
    private bool asl;
    private bool asm;
    private bool asn;
    private bool aso;
    private bool asp;
    private bool asq;
    private bool asr;
    private bool ass;
    private bool ast;
    private bool asu;
    private bool asv;
    private bool asw;
    private bool asx;
    private bool asy;
    private bool asz;
    private bool ata;
    private bool atb;
    private bool atc;
    private bool atd;
    private bool ate;
    private bool atf;
    private bool atg;
    private bool ath;
    private bool ati;
    private bool atj;
    private bool atk;
    private bool atl;
    private bool atm;
    private bool atn;
    private bool ato;
    private bool atp;
    private bool atq;
    private bool atr;
    private bool ats;
    private bool att;
    private bool atu;
    private bool atv;
    private bool atw;
    private bool atx;
    private bool aty;
    private bool atz;
    private bool aua;
    private bool aub;
    private bool auc;
    private bool aud;
    private bool aue;
    private bool auf;
    private bool aug;
    private bool auh;
    private bool aui;
    private bool auj;
    private bool auk;
    private bool aul;
    private bool aum;
    private bool aun;
    private bool auo;
    private bool aup;
    private bool auq;
    private bool aur;
    private bool aus;
    private bool aut;
    private bool auu;
    private bool auv;
    private bool auw;
    private bool aux;
    private bool auy;
    private bool auz;
    private bool ava;
    private bool avb;
    private bool avc;
    private bool avd;
    private bool ave;
    private bool avf;
    private bool avg;
    private bool avh;
    private bool avi;
    private bool avj;
    private bool avk;
    private bool avl;
    private bool avm;
    private bool avn;
    private bool avo;
    private bool avp;
    private bool avq;
    private bool avr;
    private bool avs;
    private bool avt;
    private bool avu;
    private bool avv;
    private bool avw;
    private bool avx;
    private bool avy;
    private bool avz;
    private bool awa;
    private bool awb;
    private bool awc;
    private bool awd;
    private bool awe;
    private bool awf;
    private bool awg;
    private bool awh;
    private bool awi;
    private bool awj;
    private bool awk;
    private bool awl;
    private bool awm;
    private bool awn;
    private bool awo;
    private bool awp;
    private bool awq;
    private bool awr;
    private bool aws;
    private bool awt;
    private bool awu;
    private bool awv;
    private bool aww;
    private bool awx;
    private bool awy;
    private bool awz;
    private bool axa;
    private bool axb;
    private bool axc;
    private bool axd;
    private bool axe;
    private bool axf;
    private bool axg;
    private bool axh;
    private bool axi;
    private bool axj;
    private bool axk;
    private bool axl;
    private bool axm;
    private bool axn;
    private bool axo;
    private bool axp;
    private bool axq;
    private bool axr;
    private bool axs;
    private bool axt;
    private bool axu;
    private bool axv;
    private bool axw;
    private bool axx;
    private bool axy;
    private bool axz;
    private bool aya;
    private bool ayb;
    private bool ayc;
    private bool ayd;
    private bool aye;
    private bool ayf;
    private bool ayg;
    private bool ayh;
    private bool ayi;
    private bool ayj;
    /// <summary>
    /// Last field of the block. A new flag needs both this kind of field and a property under the
    /// same letters, because in the shown code the property is the only member that touches the
    /// field. A field without a property could not be set through the public surface, yet it would
    /// still take part in record equality and hashing.
    /// </summary>
    private bool ayk;

    /// <summary>
    /// Setting that corresponds to the State RING LIGHT (RZ) on- or off (Yes/No)
    /// </summary>
    public bool RZ { get => rz; set => rz = value; }

    /// <summary>
    /// Setting that corresponds to the State MANIPULATOR (SA) on- or off (Yes/No)
    /// </summary>
    public bool SA { get => sa; set => sa = value; }

    /// <summary>
    /// Setting that corresponds to the State HEATING (SB) on- or off (Yes/No)
    /// </summary>
    public bool SB { get => sb; set => sb = value; }

    /// <summary>
    /// Setting that corresponds to the State IMAGE PROCESSING (SC) on- or off (Yes/No)
    /// </summary>
    public bool SC { get => sc; set => sc = value; }

    /// <summary>
    /// Setting that corresponds to the State RINGLIGHT (SD) on- or off (Yes/No)
    /// </summary>
    public bool SD { get => sd; set => sd = value; }

    /// <summary>
    /// Setting that corresponds to the State TURN TABLE (SE) on- or off (Yes/No)
    /// </summary>
    public bool SE { get => se; set => se = value; }

    /// <summary>
    /// Setting that corresponds to the State SPRAY (SF) on- or off (Yes/No)
    /// </summary>
    public bool SF { get => sf; set => sf = value; }

    /// <summary>
    /// Setting that corresponds to the State GOALPOST (SG) on- or off (Yes/No)
    /// </summary>
    public bool SG { get => sg; set => sg = value; }

    /// <summary>
    /// Setting that corresponds to the State CONSISTENCY CHECK (SH) on- or off (Yes/No)
    /// </summary>
    public bool SH { get => sh; set => sh = value; }

    /// <summary>
    /// Setting that corresponds to the State SWAP ARM (SI) on- or off (Yes/No)
    /// </summary>
    public bool SI { get => si; set => si = value; }

    /// <summary>
    /// Setting that corresponds to the State PRE HEATING (SJ) on- or off (Yes/No)
    /// </summary>
    public bool SJ { get => sj; set => sj = value; }

    /// <summary>
    /// Setting that corresponds to the State SIMULATION MODE (SK) on- or off (Yes/No)
    /// </summary>
    public bool SK { get => sk; set => sk = value; }

    /// <summary>
    /// Setting that corresponds to the State TURN TABLE COLOR (SL) on- or off (Yes/No)
    /// </summary>
    public bool SL { get => sl; set => sl = value; }

    /// <summary>
    /// Setting that corresponds to the State LAB WHITE BALANCE MODE (SM) on- or off (Yes/No)
    /// </summary>
    public bool SM { get => sm; set => sm = value; }

    /// <summary>
    /// Setting that corresponds to the State FIXATION ARM (SN) on- or off (Yes/No)
    /// </summary>
    public bool SN { get => sn; set => sn = value; }

    /// <summary>
    /// Setting that corresponds to the State LAB TEMPERATURE CHART (SO) on- or off (Yes/No)
    /// </summary>
    public bool SO { get => so; set => so = value; }

    /// <summary>
    /// Setting that corresponds to the State BORDER DRILL SPEED (SP) on- or off (Yes/No)
    /// </summary>
    public bool SP { get => sp; set => sp = value; }

    /// <summary>
    /// Setting that corresponds to the State LIGHT ARM START (SQ) on- or off (Yes/No)
    /// </summary>
    public bool SQ { get => sq; set => sq = value; }

    /// <summary>
    /// Setting that corresponds to the State EAR CHECK (SR) on- or off (Yes/No)
    /// </summary>
    public bool SR { get => sr; set => sr = value; }

    /// <summary>
    /// Setting that corresponds to the State DATA MANAGER IMAGES (SS) on- or off (Yes/No)
    /// </summary>
    public bool SS { get => ss; set => ss = value; }

    /// <summary>
    /// Setting that corresponds to the State RINGLIGHT VALUES TEST (ST) on- or off (Yes/No)
    /// </summary>
    public bool ST { get => st; set => st = value; }

    /// <summary>
    /// Setting that corresponds to the State NOISE LEVEL TEST (SU) on- or off (Yes/No)
    /// </summary>
    public bool SU { get => su; set => su = value; }

    /// <summary>
    /// Setting that corresponds to the State IMU CALIBRATION (SV) on- or off (Yes/No)
    /// </summary>
    public bool SV { get => sv; set => sv = value; }

    /// <summary>
    /// Setting that corresponds to the State DATA MANAGER MODEL (SW) on- or off (Yes/No)
    /// </summary>
    public bool SW { get => sw; set => sw = value; }

    /// <summary>
    /// Setting that corresponds to the State TURN TABLE IMAGE (SX) on- or off (Yes/No)
    /// </summary>
    public bool SX { get => sx; set => sx = value; }

    /// <summary>
    /// Setting that corresponds to the State IMU SWITCH (SY) on- or off (Yes/No)
    /// </summary>
    public bool SY { get => sy; set => sy = value; }

    /// <summary>
    /// Setting that corresponds to the State TURN TABLE RECOGNITION (SZ) on- or off (Yes/No)
    /// </summary>
    public bool SZ { get => sz; set => sz = value; }

    /// <summary>
    /// Setting that corresponds to the State LAB MODEL FEATURES (TA) on- or off (Yes/No)
    /// </summary>
    public bool TA { get => ta; set => ta = value; }

    /// <summary>
    /// Setting that corresponds to the State DATA MANAGMENT BUTTONS (TB) on- or off (Yes/No)
    /// </summary>
    public bool TB { get => tb; set => tb = value; }

    /// <summary>
    /// Setting that corresponds to the State EAR SENSE FRONT BACK TEST (TC) on- or off (Yes/No)
    /// </summary>
    public bool TC { get => tc; set => tc = value; }

    /// <summary>
    /// Setting that corresponds to the State LAB SIMULATION MODVU BUTTION (TD) on- or off (Yes/No)
    /// </summary>
    public bool TD { get => td; set => td = value; }

    /// <summary>
    /// Setting that corresponds to the State EAR SENSE UP DOWN TEST (TE) on- or off (Yes/No)
    /// </summary>
    public bool TE { get => te; set => te = value; }

    /// <summary>
    /// Setting that corresponds to the State LAB BARCODE AVAILABLE (TF) on- or off (Yes/No)
    /// </summary>
    public bool TF { get => tf; set => tf = value; }

    /// <summary>
    /// Setting that corresponds to the State EAR SENSE LEFT RIGHT (TG) on- or off (Yes/No)
    /// </summary>
    public bool TG { get => tg; set => tg = value; }

    /// <summary>
    /// Setting that corresponds to the State ADVANCED RINGLIGHT WHITE BALANCE Mode (TH) on- or off (Yes/No)
    /// </summary>
    public bool TH { get => th; set => th = value; }

    /// <summary>
    /// Setting that corresponds to the State TEMPERATURE CORRECTION (TI) on- or off (Yes/No)
    /// </summary>
    public bool TI { get => ti; set => ti = value; }

    /// <summary>
    /// Setting that corresponds to the State CRUISE CONTROL TEST / LASER SAVE (TJ) on- or off (Yes/No)
    /// </summary>
    public bool TJ { get => tj; set => tj = value; }

    /// <summary>
    /// Setting that corresponds to the State TIP MOVEMENT TEST (TK) on- or off (Yes/No)
    /// </summary>
    public bool TK { get => tk; set => tk = value; }

    /// <summary>
    /// Setting that corresponds to the State COMMAND LOG (TL) on- or off (Yes/No)
    /// </summary>
    public bool TL { get => tl; set => tl = value; }

    /// <summary>
    /// Setting that corresponds to the State ARM SERVO 4 CALIBRATION TEST (TM) on- or off (Yes/No)
    /// </summary>
    public bool TM { get => tm; set => tm = value; }

    /// <summary>
    /// Setting that corresponds to the State PASSWORD GATEWAY (TN) on- or off (Yes/No)
    /// </summary>
    public bool TN { get => tn; set => tn = value; }

    /// <summary>
    /// Setting that corresponds to the State LOG FILTER (TO) on- or off (Yes/No)
    /// </summary>
    public bool TO { get => to; set => to = value; }

    /// <summary>
    /// Setting that corresponds to the State AUTOMATIC BURN IN TEST (TP) on- or off (Yes/No)
    /// </summary>
    public bool TP { get => tp; set => tp = value; }

    /// <summary>
    /// Setting that corresponds to the State MAINTENANCE TEST (TQ) on- or off (Yes/No)
    /// </summary>
    public bool TQ { get => tq; set => tq = value; }

    /// <summary>
    /// Setting that corresponds to the State API COMMAND HISTORY (TR) on- or off (Yes/No)
    /// </summary>
    public bool TR { get => tr; set => tr = value; }

    /// <summary>
    /// Setting that corresponds to the State MM STATUS (TS) on- or off (Yes/No)
    /// </summary>
    public bool TS { get => ts; set => ts = value; }

    /// <summary>
    /// Setting that corresponds to the State TIP SERVO 2 LEFT RIGHT ARM DOWN Setting (TT) on- or off (Yes/No)
    /// </summary>
    public bool TT { get => tt; set => tt = value; }

    /// <summary>
    /// Setting that corresponds to the State ARM SERVO 3 CALIBRATION (TU) on- or off (Yes/No)
    /// </summary>
    public bool TU { get => tu; set => tu = value; }

    /// <summary>
    /// Setting that corresponds to the State ARM SERVO 1 CALIBRATION (TV) on- or off (Yes/No)
    /// </summary>
    public bool TV { get => tv; set => tv = value; }

    /// <summary>
    /// Setting that corresponds to the State Tip SERVO 1 UP DOWN ARM LEFT RIGHT (TW) on- or off (Yes/No)
    /// </summary>
    public bool TW { get => tw; set => tw = value; }

    /// <summary>
    /// Reads and writes tx and nothing else, like the documented properties around it. The getter
    /// returns whatever the most recent setter call stored, or false if none was made.
    /// </summary>
    public bool TX { get => tx; set => tx = value; }

    /// <summary>
    /// Setting that corresponds to the State Tip SERVO 3 TIP CLOSE (TY) on- or off (Yes/No)
    /// </summary>
    public bool TY { get => ty; set => ty = value; }

    /// <summary>
    /// Setting that corresponds to the State SERVICE UNIT TEST (TZ) on- or off (Yes/No)
    /// </summary>
    public bool TZ { get => tz; set => tz = value; }

    /// <summary>
    /// Setting that corresponds to the State AUTO EXPOSURE TEST MODE (UA) on- or off (Yes/No)
    /// </summary>
    public bool UA { get => ua; set => ua = value; }

    /// <summary>
    /// From here to the end, every property has the same shape: the getter returns its lowercase
    /// field, and the setter stores value into it with no check, event or call to another member.
    /// Setting one flag therefore never changes another, and assignments can happen in any order.
    /// For example, setting UB then UC leaves ub and uc true and every other flag as it was,
    /// exactly as setting UC then UB would.
    /// </summary>
    public bool UB { get => ub; set => ub = value; }

    public bool UC { get => uc; set => uc = value; }

    public bool UD { get => ud; set => ud = value; }

    public bool UE { get => ue; set => ue = value; }

    public bool UF { get => uf; set => uf = value; }

    public bool UG { get => ug; set => ug = value; }

    public bool UH { get => uh; set => uh = value; }

    public bool UI { get => ui; set => ui = value; }

    public bool UJ { get => uj; set => uj = value; }

    public bool UK { get => uk; set => uk = value; }

    public bool UL { get => ul; set => ul = value; }

    public bool UM { get => um; set => um = value; }

    public bool UN { get => un; set => un = value; }

    public bool UO { get => uo; set => uo = value; }

    public bool UP { get => up; set => up = value; }

    public bool UQ { get => uq; set => uq = value; }

    public bool UR { get => ur; set => ur = value; }

    public bool US { get => us; set => us = value; }

    public bool UT { get => ut; set => ut = value; }

    public bool UU { get => uu; set => uu = value; }

    public bool UV { get => uv; set => uv = value; }

    public bool UW { get => uw; set => uw = value; }

    public bool UX { get => ux; set => ux = value; }

    public bool UY { get => uy; set => uy = value; }

    public bool UZ { get => uz; set => uz = value; }

    /// <summary>
    /// The setter accepts both values unconditionally. Assigning true when the flag is already
    /// true, or false when it is already false, leaves the instance as it was and raises nothing,
    /// so repeated assignments are harmless.
    /// </summary>
    public bool VA { get => va; set => va = value; }

    public bool VB { get => vb; set => vb = value; }

    public bool VC { get => vc; set => vc = value; }

    public bool VD { get => vd; set => vd = value; }

    public bool VE { get => ve; set => ve = value; }

    public bool VF { get => vf; set => vf = value; }

    public bool VG { get => vg; set => vg = value; }

    public bool VH { get => vh; set => vh = value; }

    public bool VI { get => vi; set => vi = value; }

    public bool VJ { get => vj; set => vj = value; }

    public bool VK { get => vk; set => vk = value; }

    public bool VL { get => vl; set => vl = value; }

    public bool VM { get => vm; set => vm = value; }

    public bool VN { get => vn; set => vn = value; }

    public bool VO { get => vo; set => vo = value; }

    public bool VP { get => vp; set => vp = value; }

    public bool VQ { get => vq; set => vq = value; }

    public bool VR { get => vr; set => vr = value; }

    public bool VS { get => vs; set => vs = value; }

    public bool VT { get => vt; set => vt = value; }

    public bool VU { get => vu; set => vu = value; }

    public bool VV { get => vv; set => vv = value; }

    public bool VW { get => vw; set => vw = value; }

    public bool VX { get => vx; set => vx = value; }

    public bool VY { get => vy; set => vy = value; }

    public bool VZ { get => vz; set => vz = value; }

    /// <summary>
    /// Reading WA has no side effects, so it can be read any number of times without changing
    /// state. That includes reads from a debugger or from the record's generated ToString.
    /// </summary>
    public bool WA { get => wa; set => wa = value; }

    public bool WB { get => wb; set => wb = value; }

    public bool WC { get => wc; set => wc = value; }

    public bool WD { get => wd; set => wd = value; }

    public bool WE { get => we; set => we = value; }

    public bool WF { get => wf; set => wf = value; }

    public bool WG { get => wg; set => wg = value; }

    public bool WH { get => wh; set => wh = value; }

    public bool WI { get => wi; set => wi = value; }

    public bool WJ { get => wj; set => wj = value; }

    public bool WK { get => wk; set => wk = value; }

    public bool WL { get => wl; set => wl = value; }

    public bool WM { get => wm; set => wm = value; }

    public bool WN { get => wn; set => wn = value; }

    public bool WO { get => wo; set => wo = value; }

    public bool WP { get => wp; set => wp = value; }

    public bool WQ { get => wq; set => wq = value; }

    public bool WR { get => wr; set => wr = value; }

    public bool WS { get => ws; set => ws = value; }

    public bool WT { get => wt; set => wt = value; }

    public bool WU { get => wu; set => wu = value; }

    public bool WV { get => wv; set => wv = value; }

    public bool WW { get => ww; set => ww = value; }

    public bool WX { get => wx; set => wx = value; }

    public bool WY { get => wy; set => wy = value; }

    public bool WZ { get => wz; set => wz = value; }

    /// <summary>
    /// The hash code generated for the record mixes in every field, including xa. All setters are
    /// public, so changing XA or any other flag on an instance already stored as a key in a
    /// Dictionary or HashSet changes its hash, and the collection will then fail to find it. Flags
    /// on such an instance need to be set before it is inserted.
    /// </summary>
    public bool XA { get => xa; set => xa = value; }

    public bool XB { get => xb; set => xb = value; }

    public bool XC { get => xc; set => xc = value; }

    public bool XD { get => xd; set => xd = value; }

    public bool XE { get => xe; set => xe = value; }

    public bool XF { get => xf; set => xf = value; }

    public bool XG { get => xg; set => xg = value; }

    public bool XH { get => xh; set => xh = value; }

    public bool XI { get => xi; set => xi = value; }

    public bool XJ { get => xj; set => xj = value; }

    public bool XK { get => xk; set => xk = value; }

    public bool XL { get => xl; set => xl = value; }

    public bool XM { get => xm; set => xm = value; }

    public bool XN { get => xn; set => xn = value; }

    public bool XO { get => xo; set => xo = value; }

    public bool XP { get => xp; set => xp = value; }

    public bool XQ { get => xq; set => xq = value; }

    public bool XR { get => xr; set => xr = value; }

    public bool XS { get => xs; set => xs = value; }

    public bool XT { get => xt; set => xt = value; }

    public bool XU { get => xu; set => xu = value; }

    public bool XV { get => xv; set => xv = value; }

    public bool XW { get => xw; set => xw = value; }

    public bool XX { get => xx; set => xx = value; }

    public bool XY { get => xy; set => xy = value; }

    public bool XZ { get => xz; set => xz = value; }

    public bool YA { get => ya; set => ya = value; }

    public bool YB { get => yb; set => yb = value; }

    public bool YC { get => yc; set => yc = value; }

    public bool YD { get => yd; set => yd = value; }

    public bool YE { get => ye; set => ye = value; }

    public bool YF { get => yf; set => yf = value; }

    public bool YG { get => yg; set => yg = value; }

    public bool YH { get => yh; set => yh = value; }

    public bool YI { get => yi; set => yi = value; }

    public bool YJ { get => yj; set => yj = value; }

    public bool YK { get => yk; set => yk = value; }

    public bool YL { get => yl; set => yl = value; }

    public bool YM { get => ym; set => ym = value; }

    public bool YN { get => yn; set => yn = value; }

    public bool YO { get => yo; set => yo = value; }

    public bool YP { get => yp; set => yp = value; }

    public bool YQ { get => yq; set => yq = value; }

    public bool YR { get => yr; set => yr = value; }

    public bool YS { get => ys; set => ys = value; }

    public bool YT { get => yt; set => yt = value; }

    public bool YU { get => yu; set => yu = value; }

    public bool YV { get => yv; set => yv = value; }

    public bool YW { get => yw; set => yw = value; }

    public bool YX { get => yx; set => yx = value; }

    public bool YY { get => yy; set => yy = value; }

    public bool YZ { get => yz; set => yz = value; }

    /// <summary>
    /// A with-expression copies every field into a new instance and then applies its assignments.
    /// So p with { ZA = true } yields a profile in which za is true and all other flags equal those
    /// of p, while p keeps its own za. Because the setters stay public, either instance can be
    /// changed later without affecting the other.
    /// </summary>
    public bool ZA { get => za; set => za = value; }

    public bool ZB { get => zb; set => zb = value; }

    public bool ZC { get => zc; set => zc = value; }

    public bool ZD { get => zd; set => zd = value; }

    public bool ZE { get => ze; set => ze = value; }

    public bool ZF { get => zf; set => zf = value; }

    public bool ZG { get => zg; set => zg = value; }

    public bool ZH { get => zh; set => zh = value; }

    public bool ZI { get => zi; set => zi = value; }

    public bool ZJ { get => zj; set => zj = value; }

    public bool ZK { get => zk; set => zk = value; }

    public bool ZL { get => zl; set => zl = value; }

    public bool ZM { get => zm; set => zm = value; }

    public bool ZN { get => zn; set => zn = value; }

    public bool ZO { get => zo; set => zo = value; }

    public bool ZP { get => zp; set => zp = value; }

    public bool ZQ { get => zq; set => zq = value; }

    public bool ZR { get => zr; set => zr = value; }

    public bool ZS { get => zs; set => zs = value; }

    public bool ZT { get => zt; set => zt = value; }

    public bool ZU { get => zu; set => zu = value; }

    public bool ZV { get => zv; set => zv = value; }

    public bool ZW { get => zw; set => zw = value; }

    public bool ZX { get => zx; set => zx = value; }

    public bool ZY { get => zy; set => zy = value; }

    public bool ZZ { get => zz; set => zz = value; }

    /// <summary>
    /// Record equality compares the backing fields one by one. Two profiles that match in every
    /// member except AAA are unequal, and setting AAA on the second to the first's value makes them
    /// equal again. Each Equals or GetHashCode call visits all 842 flag fields, so its cost grows
    /// with every flag added.
    /// </summary>
    public bool AAA { get => aaa; set => aaa = value; }

    public bool AAB { get => aab; set => aab = value; }

    public bool AAC { get => aac; set => aac = value; }

    public bool AAD { get => aad; set => aad = value; }

    public bool AAE { get => aae; set => aae = value; }

    public bool AAF { get => aaf; set => aaf = value; }

    public bool AAG { get => aag; set => aag = value; }

    public bool AAH { get => aah; set => aah = value; }

    public bool AAI { get => aai; set => aai = value; }

    public bool AAJ { get => aaj; set => aaj = value; }

    public bool AAK { get => aak; set => aak = value; }

    public bool AAL { get => aal; set => aal = value; }

    public bool AAM { get => aam; set => aam = value; }

    public bool AAN { get => aan; set => aan = value; }

    public bool AAO { get => aao; set => aao = value; }

    public bool AAP { get => aap; set => aap = value; }

    public bool AAQ { get => aaq; set => aaq = value; }

    public bool AAR { get => aar; set => aar = value; }

    public bool AAS { get => aas; set => aas = value; }

    public bool AAT { get => aat; set => aat = value; }

    public bool AAU { get => aau; set => aau = value; }

    public bool AAV { get => aav; set => aav = value; }

    public bool AAW { get => aaw; set => aaw = value; }

    public bool AAX { get => aax; set => aax = value; }

    public bool AAY { get => aay; set => aay = value; }

    public bool AAZ { get => aaz; set => aaz = value; }

    /// <summary>
    /// The record's generated ToString prints each public property as name = value. The text for
    /// one profile therefore includes every flag here, and a log line built from it grows by one
    /// entry for each flag added.
    /// </summary>
    public bool ABA { get => aba; set => aba = value; }

    public bool ABB { get => abb; set => abb = value; }

    public bool ABC { get => abc; set => abc = value; }

    public bool ABD { get => abd; set => abd = value; }

    public bool ABE { get => abe; set => abe = value; }

    public bool ABF { get => abf; set => abf = value; }

    public bool ABG { get => abg; set => abg = value; }

    public bool ABH { get => abh; set => abh = value; }

    public bool ABI { get => abi; set => abi = value; }

    public bool ABJ { get => abj; set => abj = value; }

    public bool ABK { get => abk; set => abk = value; }

    public bool ABL { get => abl; set => abl = value; }

    public bool ABM { get => abm; set => abm = value; }

    public bool ABN { get => abn; set => abn = value; }

    public bool ABO { get => abo; set => abo = value; }

    public bool ABP { get => abp; set => abp = value; }

    public bool ABQ { get => abq; set => abq = value; }

    public bool ABR { get => abr; set => abr = value; }

    public bool ABS { get => abs; set => abs = value; }

    public bool ABT { get => abt; set => abt = value; }

    public bool ABU { get => abu; set => abu = value; }

    public bool ABV { get => abv; set => abv = value; }

    public bool ABW { get => abw; set => abw = value; }

    public bool ABX { get => abx; set => abx = value; }

    public bool ABY { get => aby; set => aby = value; }

    public bool ABZ { get => abz; set => abz = value; }

    /// <summary>
    /// A read or write of a single bool is atomic in .NET, but nothing here locks or orders access
    /// across flags. A reader running while another thread sets ACA and then ACB may see the new
    /// ACA with the old ACB. Related flags changed together need outside synchronization if they
    /// are read concurrently.
    /// </summary>
    public bool ACA { get => aca; set => aca = value; }

    public bool ACB { get => acb; set => acb = value; }

    public bool ACC { get => acc; set => acc = value; }

    public bool ACD { get => acd; set => acd = value; }

    public bool ACE { get => ace; set => ace = value; }

    public bool ACF { get => acf; set => acf = value; }

    public bool ACG { get => acg; set => acg = value; }

    public bool ACH { get => ach; set => ach = value; }

    public bool ACI { get => aci; set => aci = value; }

    public bool ACJ { get => acj; set => acj = value; }

    public bool ACK { get => ack; set => ack = value; }

    public bool ACL { get => acl; set => acl = value; }

    public bool ACM { get => acm; set => acm = value; }

    public bool ACN { get => acn; set => acn = value; }

    public bool ACO { get => aco; set => aco = value; }

    public bool ACP { get => acp; set => acp = value; }

    public bool ACQ { get => acq; set => acq = value; }

    public bool ACR { get => acr; set => acr = value; }

    public bool ACS { get => acs; set => acs = value; }

    public bool ACT { get => act; set => act = value; }

    public bool ACU { get => acu; set => acu = value; }

    public bool ACV { get => acv; set => acv = value; }

    public bool ACW { get => acw; set => acw = value; }

    public bool ACX { get => acx; set => acx = value; }

    public bool ACY { get => acy; set => acy = value; }

    public bool ACZ { get => acz; set => acz = value; }

    public bool ADA { get => ada; set => ada = value; }

    public bool ADB { get => adb; set => adb = value; }

    public bool ADC { get => adc; set => adc = value; }

    /// <summary>
    /// Pairs with the field ade. The letter sequence moves from ADC directly to ADE, so no ADD
    /// property or add field exists, and code that steps through the names one letter at a time
    /// will find one fewer here.
    /// </summary>
    public bool ADE { get => ade; set => ade = value; }

    public bool ADF { get => adf; set => adf = value; }

    public bool ADG { get => adg; set => adg = value; }

    public bool ADH { get => adh; set => adh = value; }

    public bool ADI { get => adi; set => adi = value; }

    public bool ADJ { get => adj; set => adj = value; }

    public bool ADK { get => adk; set => adk = value; }

    public bool ADL { get => adl; set => adl = value; }

    public bool ADM { get => adm; set => adm = value; }

    public bool ADN { get => adn; set => adn = value; }

    public bool ADO { get => ado; set => ado = value; }

    public bool ADP { get => adp; set => adp = value; }

    public bool ADQ { get => adq; set => adq = value; }

    public bool ADR { get => adr; set => adr = value; }

    public bool ADS { get => ads; set => ads = value; }

    public bool ADT { get => adt; set => adt = value; }

    public bool ADU { get => adu; set => adu = value; }

    public bool ADV { get => adv; set => adv = value; }

    public bool ADW { get => adw; set => adw = value; }

    public bool ADX { get => adx; set => adx = value; }

    public bool ADY { get => ady; set => ady = value; }

    public bool ADZ { get => adz; set => adz = value; }

    /// <summary>
    /// ProfileDTO is not sealed, so a derived record can exist. Generated record equality also
    /// requires both objects to have the same runtime type, so a derived instance never equals a
    /// plain ProfileDTO, even when every flag here matches.
    /// </summary>
    public bool AEA { get => aea; set => aea = value; }

    public bool AEB { get => aeb; set => aeb = value; }

    public bool AEC { get => aec; set => aec = value; }

    public bool AED { get => aed; set => aed = value; }

    public bool AEE { get => aee; set => aee = value; }

    public bool AEF { get => aef; set => aef = value; }

    public bool AEG { get => aeg; set => aeg = value; }

    public bool AEH { get => aeh; set => aeh = value; }

    public bool AEI { get => aei; set => aei = value; }

    public bool AEJ { get => aej; set => aej = value; }

    public bool AEK { get => aek; set => aek = value; }

    public bool AEL { get => ael; set => ael = value; }

    public bool AEM { get => aem; set => aem = value; }

    public bool AEN { get => aen; set => aen = value; }

    public bool AEO { get => aeo; set => aeo = value; }

    public bool AEP { get => aep; set => aep = value; }

    public bool AEQ { get => aeq; set => aeq = value; }

    public bool AER { get => aer; set => aer = value; }

    public bool AES { get => aes; set => aes = value; }

    public bool AET { get => aet; set => aet = value; }

    public bool AEU { get => aeu; set => aeu = value; }

    public bool AEV { get => aev; set => aev = value; }

    public bool AEW { get => aew; set => aew = value; }

    public bool AEX { get => aex; set => aex = value; }

    public bool AEY { get => aey; set => aey = value; }

    public bool AEZ { get => aez; set => aez = value; }

    public bool AFA { get => afa; set => afa = value; }

    public bool AFB { get => afb; set => afb = value; }

    public bool AFC { get => afc; set => afc = value; }

    public bool AFD { get => afd; set => afd = value; }

    public bool AFE { get => afe; set => afe = value; }

    public bool AFF { get => aff; set => aff = value; }

    public bool AFG { get => afg; set => afg = value; }

    public bool AFH { get => afh; set => afh = value; }

    public bool AFI { get => afi; set => afi = value; }

    public bool AFJ { get => afj; set => afj = value; }

    public bool AFK { get => afk; set => afk = value; }

    public bool AFL { get => afl; set => afl = value; }

    public bool AFM { get => afm; set => afm = value; }

    public bool AFN { get => afn; set => afn = value; }

    public bool AFO { get => afo; set => afo = value; }

    public bool AFP { get => afp; set => afp = value; }

    public bool AFQ { get => afq; set => afq = value; }

    public bool AFR { get => afr; set => afr = value; }

    public bool AFS { get => afs; set => afs = value; }

    public bool AFT { get => aft; set => aft = value; }

    public bool AFU { get => afu; set => afu = value; }

    public bool AFV { get => afv; set => afv = value; }

    public bool AFW { get => afw; set => afw = value; }

    public bool AFX { get => afx; set => afx = value; }

    public bool AFY { get => afy; set => afy = value; }

    public bool AFZ { get => afz; set => afz = value; }

    public bool AGA { get => aga; set => aga = value; }

    public bool AGB { get => agb; set => agb = value; }

    public bool AGC { get => agc; set => agc = value; }

    public bool AGD { get => agd; set => agd = value; }

    public bool AGE { get => age; set => age = value; }

    public bool AGF { get => agf; set => agf = value; }

    public bool AGG { get => agg; set => agg = value; }

    public bool AGH { get => agh; set => agh = value; }

    public bool AGI { get => agi; set => agi = value; }

    public bool AGJ { get => agj; set => agj = value; }

    public bool AGK { get => agk; set => agk = value; }

    public bool AGL { get => agl; set => agl = value; }

    public bool AGM { get => agm; set => agm = value; }

    public bool AGN { get => agn; set => agn = value; }

    public bool AGO { get => ago; set => ago = value; }

    public bool AGP { get => agp; set => agp = value; }

    public bool AGQ { get => agq; set => agq = value; }

    public bool AGR { get => agr; set => agr = value; }

    public bool AGS { get => ags; set => ags = value; }

    public bool AGT { get => agt; set => agt = value; }

    public bool AGU { get => agu; set => agu = value; }

    public bool AGV { get => agv; set => agv = value; }

    public bool AGW { get => agw; set => agw = value; }

    public bool AGX { get => agx; set => agx = value; }

    public bool AGY { get => agy; set => agy = value; }

    public bool AGZ { get => agz; set => agz = value; }

    public bool AHA { get => aha; set => aha = value; }

    public bool AHB { get => ahb; set => ahb = value; }

    public bool AHC { get => ahc; set => ahc = value; }

    public bool AHD { get => ahd; set => ahd = value; }

    public bool AHE { get => ahe; set => ahe = value; }

    public bool AHF { get => ahf; set => ahf = value; }

    public bool AHG { get => ahg; set => ahg = value; }

    public bool AHH { get => ahh; set => ahh = value; }

    public bool AHI { get => ahi; set => ahi = value; }

    public bool AHJ { get => ahj; set => ahj = value; }

    public bool AHK { get => ahk; set => ahk = value; }

    public bool AHL { get => ahl; set => ahl = value; }

    public bool AHM { get => ahm; set => ahm = value; }

    public bool AHN { get => ahn; set => ahn = value; }

    public bool AHO { get => aho; set => aho = value; }

    public bool AHP { get => ahp; set => ahp = value; }

    public bool AHQ { get => ahq; set => ahq = value; }

    public bool AHR { get => ahr; set => ahr = value; }

    public bool AHS { get => ahs; set => ahs = value; }

    public bool AHT { get => aht; set => aht = value; }

    public bool AHU { get => ahu; set => ahu = value; }

    public bool AHV { get => ahv; set => ahv = value; }

    public bool AHW { get => ahw; set => ahw = value; }

    public bool AHX { get => ahx; set => ahx = value; }

    public bool AHY { get => ahy; set => ahy = value; }

    public bool AHZ { get => ahz; set => ahz = value; }

    /// <summary>
    /// The accessor is set rather than init, so AIA can be changed at any time after construction,
    /// not only in an object initializer. A profile built with new ProfileDTO { AIA = true } can
    /// later be switched back to false by plain assignment.
    /// </summary>
    public bool AIA { get => aia; set => aia = value; }

    public bool AIB { get => aib; set => aib = value; }

    public bool AIC { get => aic; set => aic = value; }

    public bool AID { get => aid; set => aid = value; }

    public bool AIE { get => aie; set => aie = value; }

    public bool AIF { get => aif; set => aif = value; }

    public bool AIG { get => aig; set => aig = value; }

    public bool AIH { get => aih; set => aih = value; }

    public bool AII { get => aii; set => aii = value; }

    public bool AIJ { get => aij; set => aij = value; }

    public bool AIK { get => aik; set => aik = value; }

    public bool AIL { get => ail; set => ail = value; }

    public bool AIM { get => aim; set => aim = value; }

    public bool AIN { get => ain; set => ain = value; }

    public bool AIO { get => aio; set => aio = value; }

    public bool AIP { get => aip; set => aip = value; }

    public bool AIQ { get => aiq; set => aiq = value; }

    public bool AIR { get => air; set => air = value; }

    public bool AIS { get => ais; set => ais = value; }

    public bool AIT { get => ait; set => ait = value; }

    public bool AIU { get => aiu; set => aiu = value; }

    public bool AIV { get => aiv; set => aiv = value; }

    public bool AIW { get => aiw; set => aiw = value; }

    public bool AIX { get => aix; set => aix = value; }

    public bool AIY { get => aiy; set => aiy = value; }

    public bool AIZ { get => aiz; set => aiz = value; }

    public bool AJA { get => aja; set => aja = value; }

    public bool AJB { get => ajb; set => ajb = value; }

    public bool AJC { get => ajc; set => ajc = value; }

    public bool AJD { get => ajd; set => ajd = value; }

    public bool AJE { get => aje; set => aje = value; }

    public bool AJF { get => ajf; set => ajf = value; }

    public bool AJG { get => ajg; set => ajg = value; }

    public bool AJH { get => ajh; set => ajh = value; }

    public bool AJI { get => aji; set => aji = value; }

    public bool AJJ { get => ajj; set => ajj = value; }

    public bool AJK { get => ajk; set => ajk = value; }

    public bool AJL { get => ajl; set => ajl = value; }

    public bool AJM { get => ajm; set => ajm = value; }

    public bool AJN { get => ajn; set => ajn = value; }

    public bool AJO { get => ajo; set => ajo = value; }

    public bool AJP { get => ajp; set => ajp = value; }

    public bool AJQ { get => ajq; set => ajq = value; }

    public bool AJR { get => ajr; set => ajr = value; }

    public bool AJS { get => ajs; set => ajs = value; }

    public bool AJT { get => ajt; set => ajt = value; }

    public bool AJU { get => aju; set => aju = value; }

    public bool AJV { get => ajv; set => ajv = value; }

    public bool AJW { get => ajw; set => ajw = value; }

    public bool AJX { get => ajx; set => ajx = value; }

    public bool AJY { get => ajy; set => ajy = value; }

    public bool AJZ { get => ajz; set => ajz = value; }

    public bool AKA { get => aka; set => aka = value; }

    public bool AKB { get => akb; set => akb = value; }

    public bool AKC { get => akc; set => akc = value; }

    public bool AKD { get => akd; set => akd = value; }

    public bool AKE { get => ake; set => ake = value; }

    public bool AKF { get => akf; set => akf = value; }

    public bool AKG { get => akg; set => akg = value; }

    public bool AKH { get => akh; set => akh = value; }

    public bool AKI { get => aki; set => aki = value; }

    public bool AKJ { get => akj; set => akj = value; }

    public bool AKK { get => akk; set => akk = value; }

    public bool AKL { get => akl; set => akl = value; }

    public bool AKM { get => akm; set => akm = value; }

    public bool AKN { get => akn; set => akn = value; }

    public bool AKO { get => ako; set => ako = value; }

    public bool AKP { get => akp; set => akp = value; }

    public bool AKQ { get => akq; set => akq = value; }

    public bool AKR { get => akr; set => akr = value; }

    public bool AKS { get => aks; set => aks = value; }

    public bool AKT { get => akt; set => akt = value; }

    public bool AKU { get => aku; set => aku = value; }

    public bool AKV { get => akv; set => akv = value; }

    public bool AKW { get => akw; set => akw = value; }

    public bool AKX { get => akx; set => akx = value; }

    public bool AKY { get => aky; set => aky = value; }

    public bool AKZ { get => akz; set => akz = value; }

    public bool ALA { get => ala; set => ala = value; }

    public bool ALB { get => alb; set => alb = value; }

    public bool ALC { get => alc; set => alc = value; }

    public bool ALD { get => ald; set => ald = value; }

    public bool ALE { get => ale; set => ale = value; }

    public bool ALF { get => alf; set => alf = value; }

    public bool ALG { get => alg; set => alg = value; }

    public bool ALH { get => alh; set => alh = value; }

    public bool ALI { get => ali; set => ali = value; }

    public bool ALJ { get => alj; set => alj = value; }

    public bool ALK { get => alk; set => alk = value; }

    /// <summary>
    /// A single independent flag, whatever its name suggests. ALL reads and writes only the field
    /// all and does not reflect or change any other property, so setting ALL to true leaves every
    /// other flag as it was.
    /// </summary>
    public bool ALL { get => all; set => all = value; }

    public bool ALM { get => alm; set => alm = value; }

    public bool ALN { get => aln; set => aln = value; }

    public bool ALO { get => alo; set => alo = value; }

    public bool ALP { get => alp; set => alp = value; }

    public bool ALQ { get => alq; set => alq = value; }

    public bool ALR { get => alr; set => alr = value; }

    public bool ALS { get => als; set => als = value; }

    public bool ALT { get => alt; set => alt = value; }

    public bool ALU { get => alu; set => alu = value; }

    public bool ALV { get => alv; set => alv = value; }

    public bool ALW { get => alw; set => alw = value; }

    public bool ALX { get => alx; set => alx = value; }

    public bool ALY { get => aly; set => aly = value; }

    public bool ALZ { get => alz; set => alz = value; }

    public bool AMA { get => ama; set => ama = value; }

    public bool AMB { get => amb; set => amb = value; }

    public bool AMC { get => amc; set => amc = value; }

    public bool AMD { get => amd; set => amd = value; }

    public bool AME { get => ame; set => ame = value; }

    public bool AMF { get => amf; set => amf = value; }

    public bool AMG { get => amg; set => amg = value; }

    public bool AMH { get => amh; set => amh = value; }

    public bool AMI { get => ami; set => ami = value; }

    public bool AMJ { get => amj; set => amj = value; }

    public bool AMK { get => amk; set => amk = value; }

    public bool AML { get => aml; set => aml = value; }

    public bool AMM { get => amm; set => amm = value; }

    public bool AMN { get => amn; set => amn = value; }

    public bool AMO { get => amo; set => amo = value; }

    public bool AMP { get => amp; set => amp = value; }

    public bool AMQ { get => amq; set => amq = value; }

    public bool AMR { get => amr; set => amr = value; }

    public bool AMS { get => ams; set => ams = value; }

    public bool AMT { get => amt; set => amt = value; }

    public bool AMU { get => amu; set => amu = value; }

    public bool AMV { get => amv; set => amv = value; }

    public bool AMW { get => amw; set => amw = value; }

    public bool AMX { get => amx; set => amx = value; }

    public bool AMY { get => amy; set => amy = value; }

    public bool AMZ { get => amz; set => amz = value; }

    public bool ANA { get => ana; set => ana = value; }

    public bool ANB { get => anb; set => anb = value; }

    public bool ANC { get => anc; set => anc = value; }

    /// <summary>
    /// Pairs with the field ane. As with ADE, the sequence skips one name: ANC is followed directly
    /// by ANE, with no AND property.
    /// </summary>
    public bool ANE { get => ane; set => ane = value; }

    public bool ANF { get => anf; set => anf = value; }

    public bool ANG { get => ang; set => ang = value; }

    public bool ANH { get => anh; set => anh = value; }

    public bool ANI { get => ani; set => ani = value; }

    public bool ANJ { get => anj; set => anj = value; }

    public bool ANK { get => ank; set => ank = value; }

    public bool ANL { get => anl; set => anl = value; }

    public bool ANM { get => anm; set => anm = value; }

    public bool ANN { get => ann; set => ann = value; }

    public bool ANO { get => ano; set => ano = value; }

    public bool ANP { get => anp; set => anp = value; }

    public bool ANQ { get => anq; set => anq = value; }

    public bool ANR { get => anr; set => anr = value; }

    public bool ANS { get => ans; set => ans = value; }

    public bool ANT { get => ant; set => ant = value; }

    public bool ANU { get => anu; set => anu = value; }

    public bool ANV { get => anv; set => anv = value; }

    public bool ANW { get => anw; set => anw = value; }

    public bool ANX { get => anx; set => anx = value; }

    /// <summary>
    /// ANY is stored, not computed from the other flags. It can be false while many other flags are
    /// true, and true while all others are false.
    /// </summary>
    public bool ANY { get => any; set => any = value; }

    public bool ANZ { get => anz; set => anz = value; }

    public bool AOA { get => aoa; set => aoa = value; }

    public bool AOB { get => aob; set => aob = value; }

    public bool AOC { get => aoc; set => aoc = value; }

    public bool AOD { get => aod; set => aod = value; }

    public bool AOE { get => aoe; set => aoe = value; }

    public bool AOF { get => aof; set => aof = value; }

    public bool AOG { get => aog; set => aog = value; }

    public bool AOH { get => aoh; set => aoh = value; }

    public bool AOI { get => aoi; set => aoi = value; }

    public bool AOJ { get => aoj; set => aoj = value; }

    public bool AOK { get => aok; set => aok = value; }

    public bool AOL { get => aol; set => aol = value; }

    public bool AOM { get => aom; set => aom = value; }

    public bool AON { get => aon; set => aon = value; }

    public bool AOO { get => aoo; set => aoo = value; }

    public bool AOP { get => aop; set => aop = value; }

    public bool AOQ { get => aoq; set => aoq = value; }

    public bool AOR { get => aor; set => aor = value; }

    public bool AOS { get => aos; set => aos = value; }

    public bool AOT { get => aot; set => aot = value; }

    public bool AOU { get => aou; set => aou = value; }

    public bool AOV { get => aov; set => aov = value; }

    public bool AOW { get => aow; set => aow = value; }

    public bool AOX { get => aox; set => aox = value; }

    public bool AOY { get => aoy; set => aoy = value; }

    public bool AOZ { get => aoz; set => aoz = value; }

    public bool APA { get => apa; set => apa = value; }

    public bool APB { get => apb; set => apb = value; }

    public bool APC { get => apc; set => apc = value; }

    public bool APD { get => apd; set => apd = value; }

    public bool APE { get => ape; set => ape = value; }

    public bool APF { get => apf; set => apf = value; }

    public bool APG { get => apg; set => apg = value; }

    public bool APH { get => aph; set => aph = value; }

    public bool API { get => api; set => api = value; }

    public bool APJ { get => apj; set => apj = value; }

    public bool APK { get => apk; set => apk = value; }

    public bool APL { get => apl; set => apl = value; }

    public bool APM { get => apm; set => apm = value; }

    public bool APN { get => apn; set => apn = value; }

    public bool APO { get => apo; set => apo = value; }

    public bool APP { get => app; set => app = value; }

    public bool APQ { get => apq; set => apq = value; }

    public bool APR { get => apr; set => apr = value; }

    public bool APS { get => aps; set => aps = value; }

    public bool APT { get => apt; set => apt = value; }

    public bool APU { get => apu; set => apu = value; }

    public bool APV { get => apv; set => apv = value; }

    public bool APW { get => apw; set => apw = value; }

    public bool APX { get => apx; set => apx = value; }

    public bool APY { get => apy; set => apy = value; }

    public bool APZ { get => apz; set => apz = value; }

    public bool AQA { get => aqa; set => aqa = value; }

    public bool AQB { get => aqb; set => aqb = value; }

    public bool AQC { get => aqc; set => aqc = value; }

    public bool AQD { get => aqd; set => aqd = value; }

    public bool AQE { get => aqe; set => aqe = value; }

    public bool AQF { get => aqf; set => aqf = value; }

    public bool AQG { get => aqg; set => aqg = value; }

    public bool AQH { get => aqh; set => aqh = value; }

    public bool AQI { get => aqi; set => aqi = value; }

    public bool AQJ { get => aqj; set => aqj = value; }

    public bool AQK { get => aqk; set => aqk = value; }

    public bool AQL { get => aql; set => aql = value; }

    public bool AQM { get => aqm; set => aqm = value; }

    public bool AQN { get => aqn; set => aqn = value; }

    public bool AQO { get => aqo; set => aqo = value; }

    public bool AQP { get => aqp; set => aqp = value; }

    public bool AQQ { get => aqq; set => aqq = value; }

    public bool AQR { get => aqr; set => aqr = value; }

    public bool AQS { get => aqs; set => aqs = value; }

    public bool AQT { get => aqt; set => aqt = value; }

    public bool AQU { get => aqu; set => aqu = value; }

    public bool AQV { get => aqv; set => aqv = value; }

    public bool AQW { get => aqw; set => aqw = value; }

    public bool AQX { get => aqx; set => aqx = value; }

    public bool AQY { get => aqy; set => aqy = value; }

    public bool AQZ { get => aqz; set => aqz = value; }

    public bool ARA { get => ara; set => ara = value; }

    public bool ARB { get => arb; set => arb = value; }

    public bool ARC { get => arc; set => arc = value; }

    public bool ARD { get => ard; set => ard = value; }

    public bool ARE { get => are; set => are = value; }

    public bool ARF { get => arf; set => arf = value; }

    public bool ARG { get => arg; set => arg = value; }

    public bool ARH { get => arh; set => arh = value; }

    public bool ARI { get => ari; set => ari = value; }

    public bool ARJ { get => arj; set => arj = value; }

    public bool ARK { get => ark; set => ark = value; }

    public bool ARL { get => arl; set => arl = value; }

    public bool ARM { get => arm; set => arm = value; }

    public bool ARN { get => arn; set => arn = value; }

    public bool ARO { get => aro; set => aro = value; }

    public bool ARP { get => arp; set => arp = value; }

    public bool ARQ { get => arq; set => arq = value; }

    public bool ARR { get => arr; set => arr = value; }

    public bool ARS { get => ars; set => ars = value; }

    public bool ART { get => art; set => art = value; }

    public bool ARU { get => aru; set => aru = value; }

    public bool ARV { get => arv; set => arv = value; }

    public bool ARW { get => arw; set => arw = value; }

    public bool ARX { get => arx; set => arx = value; }

    public bool ARY { get => ary; set => ary = value; }

    public bool ARZ { get => arz; set => arz = value; }

    public bool ASA { get => asa; set => asa = value; }

    public bool ASB { get => asb; set => asb = value; }

    public bool ASC { get => asc; set => asc = value; }

    public bool ASD { get => asd; set => asd = value; }

    public bool ASE { get => ase; set => ase = value; }

    public bool ASF { get => asf; set => asf = value; }

    public bool ASG { get => asg; set => asg = value; }

    public bool ASH { get => ash; set => ash = value; }

    public bool ASI { get => asi; set => asi = value; }

    public bool ASJ { get => asj; set => asj = value; }

    public bool ASK { get => ask; set => ask = value; }

    public bool ASL { get => asl; set => asl = value; }

    public bool ASM { get => asm; set => asm = value; }

    public bool ASN { get => asn; set => asn = value; }

    public bool ASO { get => aso; set => aso = value; }

    public bool ASP { get => asp; set => asp = value; }

    public bool ASQ { get => asq; set => asq = value; }

    public bool ASR { get => asr; set => asr = value; }

    public bool ASS { get => ass; set => ass = value; }

    public bool AST { get => ast; set => ast = value; }

    public bool ASU { get => asu; set => asu = value; }

    public bool ASV { get => asv; set => asv = value; }

    public bool ASW { get => asw; set => asw = value; }

    public bool ASX { get => asx; set => asx = value; }

    public bool ASY { get => asy; set => asy = value; }

    public bool ASZ { get => asz; set => asz = value; }

    public bool ATA { get => ata; set => ata = value; }

    public bool ATB { get => atb; set => atb = value; }

    public bool ATC { get => atc; set => atc = value; }

    public bool ATD { get => atd; set => atd = value; }

    public bool ATE { get => ate; set => ate = value; }

    public bool ATF { get => atf; set => atf = value; }

    public bool ATG { get => atg; set => atg = value; }

    public bool ATH { get => ath; set => ath = value; }

    public bool ATI { get => ati; set => ati = value; }

    public bool ATJ { get => atj; set => atj = value; }

    public bool ATK { get => atk; set => atk = value; }

    public bool ATL { get => atl; set => atl = value; }

    public bool ATM { get => atm; set => atm = value; }

    public bool ATN { get => atn; set => atn = value; }

    public bool ATO { get => ato; set => ato = value; }

    public bool ATP { get => atp; set => atp = value; }

    public bool ATQ { get => atq; set => atq = value; }

    public bool ATR { get => atr; set => atr = value; }

    public bool ATS { get => ats; set => ats = value; }

    public bool ATT { get => att; set => att = value; }

    public bool ATU { get => atu; set => atu = value; }

    public bool ATV { get => atv; set => atv = value; }

    public bool ATW { get => atw; set => atw = value; }

    public bool ATX { get => atx; set => atx = value; }

    public bool ATY { get => aty; set => aty = value; }

    public bool ATZ { get => atz; set => atz = value; }

    public bool AUA { get => aua; set => aua = value; }

    public bool AUB { get => aub; set => aub = value; }

    public bool AUC { get => auc; set => auc = value; }

    public bool AUD { get => aud; set => aud = value; }

    public bool AUE { get => aue; set => aue = value; }

    public bool AUF { get => auf; set => auf = value; }

    public bool AUG { get => aug; set => aug = value; }

    public bool AUH { get => auh; set => auh = value; }

    public bool AUI { get => aui; set => aui = value; }

    public bool AUJ { get => auj; set => auj = value; }

    public bool AUK { get => auk; set => auk = value; }

    public bool AUL { get => aul; set => aul = value; }

    public bool AUM { get => aum; set => aum = value; }

    public bool AUN { get => aun; set => aun = value; }

    public bool AUO { get => auo; set => auo = value; }

    public bool AUP { get => aup; set => aup = value; }

    public bool AUQ { get => auq; set => auq = value; }

    public bool AUR { get => aur; set => aur = value; }

    public bool AUS { get => aus; set => aus = value; }

    public bool AUT { get => aut; set => aut = value; }

    public bool AUU { get => auu; set => auu = value; }

    public bool AUV { get => auv; set => auv = value; }

    public bool AUW { get => auw; set => auw = value; }

    public bool AUX { get => aux; set => aux = value; }

    public bool AUY { get => auy; set => auy = value; }

    public bool AUZ { get => auz; set => auz = value; }

    public bool AVA { get => ava; set => ava = value; }

    public bool AVB { get => avb; set => avb = value; }

    public bool AVC { get => avc; set => avc = value; }

    public bool AVD { get => avd; set => avd = value; }

    public bool AVE { get => ave; set => ave = value; }

    public bool AVF { get => avf; set => avf = value; }

    public bool AVG { get => avg; set => avg = value; }

    public bool AVH { get => avh; set => avh = value; }

    public bool AVI { get => avi; set => avi = value; }

    public bool AVJ { get => avj; set => avj = value; }

    public bool AVK { get => avk; set => avk = value; }

    public bool AVL { get => avl; set => avl = value; }

    public bool AVM { get => avm; set => avm = value; }

    public bool AVN { get => avn; set => avn = value; }

    public bool AVO { get => avo; set => avo = value; }

    public bool AVP { get => avp; set => avp = value; }

    public bool AVQ { get => avq; set => avq = value; }

    public bool AVR { get => avr; set => avr = value; }

    public bool AVS { get => avs; set => avs = value; }

    public bool AVT { get => avt; set => avt = value; }

    public bool AVU { get => avu; set => avu = value; }

    public bool AVV { get => avv; set => avv = value; }

    public bool AVW { get => avw; set => avw = value; }

    public bool AVX { get => avx; set => avx = value; }

    public bool AVY { get => avy; set => avy = value; }

    public bool AVZ { get => avz; set => avz = value; }

    public bool AWA { get => awa; set => awa = value; }

    public bool AWB { get => awb; set => awb = value; }

    public bool AWC { get => awc; set => awc = value; }

    public bool AWD { get => awd; set => awd = value; }

    public bool AWE { get => awe; set => awe = value; }

    public bool AWF { get => awf; set => awf = value; }

    public bool AWG { get => awg; set => awg = value; }

    public bool AWH { get => awh; set => awh = value; }

    public bool AWI { get => awi; set => awi = value; }

    public bool AWJ { get => awj; set => awj = value; }

    public bool AWK { get => awk; set => awk = value; }

    public bool AWL { get => awl; set => awl = value; }

    public bool AWM { get => awm; set => awm = value; }

    public bool AWN { get => awn; set => awn = value; }

    public bool AWO { get => awo; set => awo = value; }

    public bool AWP { get => awp; set => awp = value; }

    public bool AWQ { get => awq; set => awq = value; }

    public bool AWR { get => awr; set => awr = value; }

    public bool AWS { get => aws; set => aws = value; }

    public bool AWT { get => awt; set => awt = value; }

    public bool AWU { get => awu; set => awu = value; }

    public bool AWV { get => awv; set => awv = value; }

    public bool AWW { get => aww; set => aww = value; }

    public bool AWX { get => awx; set => awx = value; }

    public bool AWY { get => awy; set => awy = value; }

    public bool AWZ { get => awz; set => awz = value; }

    public bool AXA { get => axa; set => axa = value; }

    public bool AXB { get => axb; set => axb = value; }

    public bool AXC { get => axc; set => axc = value; }

    public bool AXD { get => axd; set => axd = value; }

    public bool AXE { get => axe; set => axe = value; }

    public bool AXF { get => axf; set => axf = value; }

    public bool AXG { get => axg; set => axg = value; }

    public bool AXH { get => axh; set => axh = value; }

    public bool AXI { get => axi; set => axi = value; }

    public bool AXJ { get => axj; set => axj = value; }

    public bool AXK { get => axk; set => axk = value; }

    public bool AXL { get => axl; set => axl = value; }

    public bool AXM { get => axm; set => axm = value; }

    public bool AXN { get => axn; set => axn = value; }

    public bool AXO { get => axo; set => axo = value; }

    public bool AXP { get => axp; set => axp = value; }

    public bool AXQ { get => axq; set => axq = value; }

    public bool AXR { get => axr; set => axr = value; }

    public bool AXS { get => axs; set => axs = value; }

    public bool AXT { get => axt; set => axt = value; }

    public bool AXU { get => axu; set => axu = value; }

    public bool AXV { get => axv; set => axv = value; }

    public bool AXW { get => axw; set => axw = value; }

    public bool AXX { get => axx; set => axx = value; }

    public bool AXY { get => axy; set => axy = value; }

    public bool AXZ { get => axz; set => axz = value; }

    public bool AYA { get => aya; set => aya = value; }

    public bool AYB { get => ayb; set => ayb = value; }

    public bool AYC { get => ayc; set => ayc = value; }

    public bool AYD { get => ayd; set => ayd = value; }

    public bool AYE { get => aye; set => aye = value; }

    public bool AYF { get => ayf; set => ayf = value; }

    public bool AYG { get => ayg; set => ayg = value; }

    public bool AYH { get => ayh; set => ayh = value; }

    public bool AYI { get => ayi; set => ayi = value; }

    public bool AYJ { get => ayj; set => ayj = value; }

    /// <summary>
    /// Last property, touching only ayk. A newly added flag goes after it with its own lowercase
    /// field. The record's generated members are built from the declared fields and properties, so
    /// the new flag joins equality, hashing, ToString and with-copies without further code.
    /// </summary>
    public bool AYK { get => ayk; set => ayk = value; }
}
