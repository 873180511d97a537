using System;
using System.Text.Json.Serialization;

namespace Aura.Models.DTO.Settings.TypedProfiles
{
    /// <summary>
    /// DTO representation of the speedy profile configuration.
    /// </summary>
    /// <remarks>
    /// This profile provides the least construction ability. Only
    /// configurations that are most commonly used are preserved,
    /// such as the normal, tree support others are all auto generated. It 
    /// does some optimization to speed up the normal tree support without
    /// sacrificing quality. It assumes that all objects are individual
    /// pieces, so no overlapping will be occured and can use multi-thread
    /// algorithm to process the objects.
    /// </remarks>
    public partial record SpeedyProfileDTO : ProfileBaseDTO
    {
        private readonly double? dax;
        private readonly double day;
        private readonly double? daz;
        private readonly double dba;
        private readonly double? dbb;
        private readonly bool dbc;
        private readonly bool? dbd;
        private readonly bool dbe;
        private readonly bool? dbf;
        private readonly double dbg;
        private readonly double? dbh;
        private readonly double dbi;
        private readonly double? dbj;
        private readonly double dbk;
        private readonly double? dbl;
        private readonly double dbm;
        private readonly double? dbn;
        private readonly int dbo;
        private readonly int? dbp;
        private readonly int dbq;
        private readonly int? dbr;
        private readonly int dbs;
        private readonly int? dbt;
        private readonly int dbu;
        private readonly int? dbv;
        private readonly int? dbw;
        private readonly int? dbx;
        private readonly int? dby;
        private readonly int? dbz;
        private readonly int? dca;
        private readonly int? dcb;
        private readonly int? dcc;
        private readonly int? dcd;
        private readonly int? dce;
        private readonly int? dcf;
        private readonly double? dcg;
        private readonly double? dch;
        private readonly double? dci;
        private readonly double? dcj;
        private readonly double? dck;
        private readonly double? dcl;
        private readonly double? dcm;
        private readonly double? dcn;
        private readonly double dco;
        private readonly double? dcp;
        private readonly bool dcq;
        private readonly bool? dcr;
        private readonly bool dcs;
        private readonly bool? dct;
        private readonly double dcu;
        private readonly double dcv;
        private readonly double? dcw;
        private readonly double? dcx;
        private readonly double dcy;
        private readonly double? dcz;
        private readonly double dda;
        private readonly double? ddb;
        private readonly bool ddc;
        private readonly bool? ddd;
        private readonly double dde;
        private readonly double? ddf;
        private readonly double ddg;
        private readonly double? ddh;
        private readonly double ddi;
        private readonly double? ddj;
        private readonly double ddk;
        private readonly double? ddl;
        private readonly int ddm;
        private readonly int? ddn;
        private readonly int ddo;
        private readonly int? ddp;
        private readonly int ddq;
        private readonly int? ddr;
        private readonly double dds;
        private readonly double? ddt;
        private readonly double ddu;
        private readonly double? ddv;
        private readonly int ddw;
        private readonly int? ddx;
        private readonly int ddy;
        private readonly int? ddz;
        private readonly bool dea;
        private readonly bool? deb;
        private readonly bool dec;
        private readonly bool? ded;
        private readonly double dee;
        private readonly double? def;
        private readonly double deg;
        private readonly double? deh;
        private readonly double dei;
        private readonly double? dej;
        private readonly double dek;
        private readonly double? del;
        private readonly double dem;
        private readonly double? den;
        private readonly int deo;
        private readonly int? dep;
        private readonly int? deq;
        private readonly int? der;
        private readonly bool des;
        private readonly bool? det;
        private readonly bool deu;
        private readonly bool? dev;
        private readonly double dew;
        private readonly double? dex;
        private readonly double dey;
        private readonly double? dez;
        private readonly double dfa;
        private readonly double? dfb;
        private readonly double dfc;
        private readonly double? dfd;
        private readonly double dfe;
        private readonly double? dff;
        private readonly double dfg;
        private readonly double? dfh;
        private readonly double dfi;
        private readonly double? dfj;
        private readonly bool? dfk;
        private readonly int? dfl;
        private readonly double? dfm;
        private readonly bool? dfn;
        private readonly int? dfo;

        #region Support

        //**********************************************************************
        /// <summary>
        /// Gets or sets the raft expansion for the classic support.
        /// </summary>
        /// <value>The raft expansion for the classic support.</value>
        [JsonPropertyOrder(1)]
        public double? ClassicSupportExpansionOver
        {
            // The getter hands back the stored field with no fallback. A null here means no
            // per-object expansion was given, and this record does not substitute a profile-wide
            // value.
            get
            {
                return this.dax;
            }
            // This is init-only, so the value can be assigned only in an object initializer, in a
            // with-expression or while System.Text.Json builds the record. Code that holds an
            // instance cannot reassign it through this property.
            init
            {
                this.dax = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the raft expansion for the tree support.
        /// </summary>
        /// <value>The raft expansion for the tree support.</value>
        [JsonPropertyOrder(2)]
        public double TreeSupportExpansion
        {
            // This is a non-nullable double. A JSON document that omits it leaves whatever the
            // field held after construction, and an explicit JSON null fails deserialization with
            // a JsonException.
            get
            {
                return this.day;
            }
            // The init accessor stores the value as given. Negative or NaN expansions are not
            // rejected here.
            init
            {
                this.day = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the raft expansion for the tree support on the current object.
        /// </summary>
        /// <value>The raft expansion for the tree support on the current object.</value>
        [JsonPropertyOrder(3)]
        public double? TreeSupportExpansionOver
        {
            // The per-object counterpart is nullable so that "not overridden" (null) stays
            // distinct from a real value of 0.0. Collapsing it to double would make an override of
            // zero indistinguishable from no override.
            get
            {
                return this.daz;
            }
            // A with-expression that sets only this property copies every other field unchanged.
            // Overriding one object's expansion therefore leaves TreeSupportExpansion as it was.
            init
            {
                this.daz = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the self-support distance coefficient.
        /// </summary>
        /// <value>The self-support distance coefficient.</value>
        [JsonPropertyOrder(4)]
        public double SelfSupportDistanceCoeff
        {
            get
            {
                // This coefficient is returned exactly as stored. No scaling or clamping happens
                // on read, so whatever was deserialized is what callers see.
                return this.dba;
            }
            init
            {
                this.dba = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the self-support distance coefficient for the current object.
        /// </summary>
        /// <value>The self-support distance coefficient for the current object.</value>
        [JsonPropertyOrder(5)]
        public double? SelfSupportDistanceCoeffOver
        {
            get
            {
                return this.dbb;
            }
            // Null clears the override for the current object, and any double is accepted as is.
            init
            {
                this.dbb = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the internal support should be 
        /// generated.
        /// </summary>
        /// <value><c>true</c> if internal support should be generated; otherwise, 
        /// <c>false</c>.</value>
        [JsonPropertyOrder(6)]
        public bool GenerateInternalSupport
        {
            // This is a plain bool. An absent JSON property leaves the constructed value, and with
            // default serializer options a JSON string such as "true" is rejected rather than
            // converted.
            get
            {
                return this.dbc;
            }
            init
            {
                this.dbc = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the internal support should be 
        /// generated on the current object.
        /// </summary>
        /// <value><c>true</c> if internal should be generated on the current object; 
        /// otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(7)]
        public bool? GenerateInternalSupportOver
        {
            // This is a three-state value. Null means the object does not override
            // GenerateInternalSupport, while false is an explicit per-object opt-out.
            get
            {
                return this.dbd;
            }
            init
            {
                this.dbd = value;
            }
        }
        #endregion
        #region BrimSkirtRaft
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the wipe tower should be generated.
        /// </summary>
        /// <value><c>true</c> if the wipe tower should be generated; otherwise,
        /// <c>false</c>.</value>
        [JsonPropertyOrder(9)]
        public bool GenerateWipeTower
        {
            // JsonPropertyOrder jumps from 7 to 9 at this point. Order only sorts properties, so a
            // gap changes nothing in the output beyond their relative position.
            get
            {
                return this.dbe;
            }
            init
            {
                this.dbe = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the wipe tower should be generated 
        /// for the current object.
        /// </summary>
        /// <value><c>true</c> if the wipe tower should be generated for the current 
        /// object; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(10)]
        public bool? GenerateWipeTowerOver
        {
            // Null leaves the wipe tower decision to GenerateWipeTower. True or false replaces it
            // for the current object.
            get
            {
                return this.dbf;
            }
            init
            {
                this.dbf = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's position in x-axis in mm.
        /// </summary>
        /// <value>The wipe tower's x-axis position in mm.</value>
        [JsonPropertyOrder(11)]
        public double WipeTowerPosX
        {
            // The position is in mm, as documented, and is stored without any check against bed
            // size. Both a negative value and a value past the bed edge are kept unchanged.
            get
            {
                return this.dbg;
            }
            init
            {
                this.dbg = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's position in x-axis in mm for the current
        /// object.
        /// </summary>
        /// <value>The wipe tower's x-axis position in mm for the current object.</value>
        [JsonPropertyOrder(12)]
        public double? WipeTowerPosXOver
        {
            // The X and Y overrides are independent nullables. An object may override X alone, so
            // readers must resolve each axis separately; for example, X override 30.0 with a null
            // Y keeps the profile-wide WipeTowerPosY.
            get
            {
                return this.dbh;
            }
            init
            {
                this.dbh = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's position in y-axis in mm.
        /// </summary>
        /// <value>The wipe tower's y-axis position in mm.</value>
        [JsonPropertyOrder(13)]
        public double WipeTowerPosY
        {
            // If WipeTowerPosY is missing from the JSON, it keeps its constructed value while
            // WipeTowerPosX may still be read. The two coordinates are not required to arrive
            // together.
            get
            {
                return this.dbi;
            }
            init
            {
                this.dbi = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's position in y-axis in mm for the current
        /// object.
        /// </summary>
        /// <value>The wipe tower's y-axis position in mm for the current object.</value>
        [JsonPropertyOrder(14)]
        public double? WipeTowerPosYOver
        {
            get
            {
                return this.dbj;
            }
            // Assigning null here removes only the Y override, and the X override keeps its own
            // value.
            init
            {
                this.dbj = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the width of wipe tower in mm.
        /// </summary>
        /// <value>The wipe tower's width in mm.</value>
        [JsonPropertyOrder(15)]
        public double WipeTowerWidth
        {
            get
            {
                // Width and length are separate doubles, and no relationship between them is
                // enforced. A width of 0 is stored like any other value.
                return this.dbk;
            }
            init
            {
                this.dbk = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the width of wipe tower in mm for the current object.
        /// </summary>
        /// <value>The wipe tower's width in mm for the current object.</value>
        [JsonPropertyOrder(16)]
        public double? WipeTowerWidthOver
        {
            get
            {
                return this.dbl;
            }
            // Null means the current object uses WipeTowerWidth. Any non-null value, including
            // 0.0, counts as an override.
            init
            {
                this.dbl = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the length of wipe tower in mm.
        /// </summary>
        /// <value>The wipe tower's length in mm.</value>
        [JsonPropertyOrder(17)]
        public double WipeTowerLength
        {
            get
            {
                // The length is returned as stored. It is not derived from the width or from the
                // loop counts.
                return this.dbm;
            }
            init
            {
                this.dbm = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the length of wipe tower in mm for the current object.
        /// </summary>
        /// <value>The wipe tower's length in mm for the current object.</value>
        [JsonPropertyOrder(18)]
        public double? WipeTowerLengthOver
        {
            get
            {
                return this.dbn;
            }
            // This override follows the same rule as the width: null means inherit, and a value
            // means replace.
            init
            {
                this.dbn = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower loops count.
        /// </summary>
        /// <value>The wipe tower's loops count.</value>
        [JsonPropertyOrder(19)]
        public int WipeTowerLoopsCount
        {
            get
            {
                // This is an int count. A JSON number with a fractional part, such as 2.5, fails
                // deserialization instead of being rounded.
                return this.dbo;
            }
            init
            {
                // Negative counts are not filtered by this accessor.
                this.dbo = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's loops count for the current object.
        /// </summary>
        /// <value>The wipe tower's loops count for the current object.</value>
        [JsonPropertyOrder(20)]
        public int? WipeTowerLoopsCountOver
        {
            get
            {
                // Null means no per-object loop count, so readers fall back to
                // WipeTowerLoopsCount. Zero is a real override.
                return this.dbp;
            }
            init
            {
                this.dbp = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's brim loops count.
        /// </summary>
        /// <value>The wipe tower's brim loops count.</value>
        [JsonPropertyOrder(21)]
        public int WipeTowerBrimLoopsCount
        {
            get
            {
                // The brim loop count is kept apart from WipeTowerLoopsCount. Setting one never
                // changes the other.
                return this.dbq;
            }
            init
            {
                this.dbq = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's brim loops count for the current object.
        /// </summary>
        /// <value>The wipe tower's brim loops count for the current object.</value>
        [JsonPropertyOrder(22)]
        public int? WipeTowerBrimLoopsCountOver
        {
            get
            {
                return this.dbr;
            }
            // The per-object brim loop count is nullable for the same inherit-versus-override
            // distinction as the other Over members.
            init
            {
                this.dbr = value;
            }
        }
        #endregion
        #region Features
        //**********************************************************************
        /// <summary>
        /// Gets or sets the top surface layers count for the infill.
        /// </summary>
        /// <value>The infill top layers count.</value>
        [JsonPropertyOrder(23)]
        public int InfillSTopLayerCount
        {
            get
            {
                // This is the number of top surface layers, as an int. An absent property leaves
                // the constructed value, and a fractional JSON number fails to load.
                return this.dbs;
            }
            init
            {
                this.dbs = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the top surface layers count for the infill for the current
        /// object.
        /// </summary>
        /// <value>The infill top layers count for the current object.</value>
        [JsonPropertyOrder(24)]
        public int? InfillSTopLayerCountOver
        {
            get
            {
                return this.dbt;
            }
            // Null keeps InfillSTopLayerCount for the current object. A value of 0 overrides it to
            // zero top layers.
            init
            {
                this.dbt = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the bottom surface layers count for the infill.
        /// </summary>
        /// <value>The infill bottom layers count.</value>
        [JsonPropertyOrder(25)]
        public int InfillSBottomLayerCount
        {
            get
            {
                // The bottom count is independent of the top count, and nothing here keeps the two
                // equal.
                return this.dbu;
            }
            init
            {
                this.dbu = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the bottom surface layers count for the infill for the
        /// current object.
        /// </summary>
        /// <value>The infill bottom layers count for the current object.</value>
        [JsonPropertyOrder(26)]
        public int? InfillSBottomLayerCountOver
        {
            get
            {
                return this.dbv;
            }
            // Null means inherit InfillSBottomLayerCount for the current object.
            init
            {
                this.dbv = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current tree support style (this was a trial for the 
        /// nature support in a branch in SuperSlicer).
        /// </summary>
        /// <value>The current tree support style.</value>
        [JsonPropertyOrder(27)]
        public int? CurrentTreeSupportStyle
        {
            get
            {
                // Unlike most profile-wide values in this record, this style is nullable. Both the
                // base value and the override can be absent, so a reader may find no style at all.
                return this.dbw;
            }
            init
            {
                this.dbw = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current tree support style for the current object
        /// (this was a trial for the nature support in a branch in SuperSlicer).
        /// </summary>
        /// <value>The current tree support style for the current object.</value>
        [JsonPropertyOrder(28)]
        public int? CurrentTreeSupportStyleOver
        {
            get
            {
                return this.dbx;
            }
            // Either this value or CurrentTreeSupportStyle may be null independently. A null
            // override over a null base leaves no style.
            init
            {
                this.dbx = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the support type of the support-types in speedy.
        /// </summary>
        /// <value>The support type of the support-types in speedy.</value>
        [JsonPropertyOrder(29)]
        public int? SupportType
        {
            get
            {
                // SupportType is nullable even at profile level. An absent JSON property and an
                // explicit null both leave it null.
                return this.dby;
            }
            init
            {
                this.dby = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current object's support type of the support-types in 
        /// speedy.
        /// </summary>
        /// <value>The support type of the support-types in speedy for the current 
        /// object.</value>
        [JsonPropertyOrder(30)]
        public int? SupportTypeOver
        {
            get
            {
                return this.dbz;
            }
            // This stores the per-object support type without checking it against SupportType or
            // against any list of codes.
            init
            {
                this.dbz = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current support type.
        /// </summary>
        /// <value>The current support type.</value>
        [JsonPropertyOrder(31)]
        public int? CurrentSupportType
        {
            get
            {
                // CurrentSupportType and SupportType are separate fields. Setting one does not
                // update the other.
                return this.dca;
            }
            init
            {
                this.dca = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current support type for the current object.
        /// </summary>
        /// <value>The current support type of the current object.</value>
        [JsonPropertyOrder(32)]
        public int? CurrentSupportTypeOver
        {
            get
            {
                return this.dcb;
            }
            // Null means the current object keeps CurrentSupportType.
            init
            {
                this.dcb = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current normal support style (used on the current normal
        /// support type).
        /// </summary>
        /// <value>The current normal support style.</value>
        [JsonPropertyOrder(33)]
        public int? CurrentNormalSupportStyle
        {
            get
            {
                // This style is documented as applying to the current normal support type. The
                // record does not check that the two agree.
                return this.dcc;
            }
            init
            {
                this.dcc = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current normal support style for the current object and
        /// current normal support type.
        /// </summary>
        /// <value>The current normal support style.</value>
        [JsonPropertyOrder(34)]
        public int? CurrentNormalSupportStyleOver
        {
            get
            {
                return this.dcd;
            }
            // The per-object style is stored as given, and null means no override.
            init
            {
                this.dcd = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current tree support threshold angle in degree.
        /// </summary>
        /// <value>The tree support threshold angle.</value>
        [JsonPropertyOrder(35)]
        public int? TreeSupportThresholdAngle
        {
            get
            {
                // The threshold angle is an int in degrees, so a fractional JSON value such as
                // 45.5 fails to deserialize.
                return this.dce;
            }
            init
            {
                this.dce = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the current tree support threshold angle in degree for the
        /// current object.
        /// </summary>
        /// <value>The tree support threshold angle.</value>
        [JsonPropertyOrder(36)]
        public int? TreeSupportThresholdAngleOver
        {
            get
            {
                return this.dcf;
            }
            // This angle is not range-checked. Values outside 0 to 90 are stored unchanged.
            init
            {
                this.dcf = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's minimum branch distance in mm.
        /// </summary>
        /// <value>The tree support's minimum branch distance.</value>
        [JsonPropertyOrder(37)]
        public double? TreeSupportBranchDistance
        {
            get
            {
                // The branch distance is in mm and is nullable at profile level too. Callers must
                // handle null on both levels.
                return this.dcg;
            }
            init
            {
                this.dcg = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's minimum branch distance in mm for the
        /// current object.
        /// </summary>
        /// <value>The tree support's minimum branch distance.</value>
        [JsonPropertyOrder(38)]
        public double? TreeSupportBranchDistanceOver
        {
            get
            {
                return this.dch;
            }
            // The override is used only when it is non-null, and both levels may be null at once.
            init
            {
                this.dch = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's branch diameter in mm.
        /// </summary>
        /// <value>The tree support's branch diameter.</value>
        [JsonPropertyOrder(39)]
        public double? TreeSupportBranchDiameter
        {
            get
            {
                // The branch diameter in mm is stored as given. Zero and negative values are not
                // rejected.
                return this.dci;
            }
            init
            {
                this.dci = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's branch diameter in mm for the current
        /// object.
        /// </summary>
        /// <value>The tree support's branch diameter.</value>
        [JsonPropertyOrder(40)]
        public double? TreeSupportBranchDiameterOver
        {
            get
            {
                return this.dcj;
            }
            init
            {
                this.dcj = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's branch angle in degree (organic support
        /// specific).
        /// </summary>
        /// <value>The tree support's branch angle (organic support specific).</value>
        [JsonPropertyOrder(41)]
        public double? TreeSupportBranchAngle
        {
            get
            {
                // This organic-specific angle is a nullable double, unlike
                // OrganicTreeSupportBranchAngle, which is non-nullable. The two are separate
                // fields and are not synchronized.
                return this.dck;
            }
            init
            {
                this.dck = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's branch angle in degree for the current
        /// object (organic support specific).
        /// </summary>
        /// <value>The tree support's branch angle (organic support specific).</value>
        [JsonPropertyOrder(42)]
        public double? TreeSupportBranchAngleOver
        {
            get
            {
                return this.dcl;
            }
            // The override is in degrees and stored unchanged. Null means inherit.
            init
            {
                this.dcl = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's diameter branch angle in degree.
        /// </summary>
        /// <value>The tree support's diameter branch angle.</value>
        [JsonPropertyOrder(43)]
        public double? TreeSupportBranchDiameterAngle
        {
            get
            {
                // The diameter branch angle is stored in degrees without any range check.
                return this.dcm;
            }
            init
            {
                this.dcm = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's diameter branch angle in degree for the
        /// current object.
        /// </summary>
        /// <value>The tree support's diameter branch angle.</value>
        [JsonPropertyOrder(44)]
        public double? TreeSupportBranchDiameterAngleOver
        {
            get
            {
                return this.dcn;
            }
            // Null keeps TreeSupportBranchDiameterAngle for the current object.
            init
            {
                this.dcn = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's XY distance in mm.
        /// </summary>
        /// <value>The tree support's XY distance.</value>
        [JsonPropertyOrder(45)]
        public double TreeSupportXYDistance
        {
            get
            {
                // The XY distance is a non-nullable double in mm. An explicit JSON null fails
                // deserialization.
                return this.dco;
            }
            init
            {
                this.dco = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's XY distance in mm for the current object.
        /// </summary>
        /// <value>The tree support's XY distance.</value>
        [JsonPropertyOrder(46)]
        public double? TreeSupportXYDistanceOver
        {
            get
            {
                return this.dcp;
            }
            // Null means inherit TreeSupportXYDistance, and 0.0 is a real override.
            init
            {
                this.dcp = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the tree support supplies 
        /// automatic brim.
        /// </summary>
        /// <value><c>true</c> if tree support has automatic brim; otherwise, 
        /// <c>false</c>.</value>
        [JsonPropertyOrder(47)]
        public bool TreeSupportAutoBrim
        {
            get
            {
                // Tree and classic auto brim are separate flags. Both may be true at once, and
                // this record does not pick between them.
                return this.dcq;
            }
            init
            {
                this.dcq = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the current object's tree
        /// support supplies automatic brim.
        /// </summary>
        /// <value><c>true</c> if current object's tree support has automatic
        /// brim; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(48)]
        public bool? TreeSupportAutoBrimOver
        {
            get
            {
                return this.dcr;
            }
            // Null leaves TreeSupportAutoBrim in effect for the current object.
            init
            {
                this.dcr = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the classic support supplies 
        /// automatic brim.
        /// </summary>
        /// <value><c>true</c> if classic support has automatic brim; otherwise, 
        /// <c>false</c>.</value>
        [JsonPropertyOrder(49)]
        public bool ClassicSupportAutoBrim
        {
            get
            {
                // This flag is independent of TreeSupportAutoBrim.
                return this.dcs;
            }
            init
            {
                this.dcs = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the current object's classic
        /// support supplies automatic brim.
        /// </summary>
        /// <value><c>true</c> if current object's classic support has automatic
        /// brim; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(50)]
        public bool? ClassicSupportAutoBrimOver
        {
            get
            {
                return this.dct;
            }
            // Null means inherit ClassicSupportAutoBrim for the current object.
            init
            {
                this.dct = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's automatic brim width in mm.
        /// </summary>
        /// <value>The tree support's automatic brim width.</value>
        [JsonPropertyOrder(51)]
        public double TreeSupportBrimWidth
        {
            get
            {
                // Order 51 puts this value next to ClassicSupportBrimWidth (52), and the
                // per-object widths follow at 53 and 54. The JSON output therefore groups both
                // bases before both overrides rather than pairing each base with its override.
                return this.dcu;
            }
            init
            {
                this.dcu = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the classic support's automatic brim width in mm.
        /// </summary>
        /// <value>The classic support's automatic brim width.</value>
        [JsonPropertyOrder(52)]
        public double ClassicSupportBrimWidth
        {
            get
            {
                // This width is stored even when ClassicSupportAutoBrim is false, because the flag
                // and the width are not linked here.
                return this.dcv;
            }
            init
            {
                this.dcv = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's automatic brim width in mm for the 
        /// current object.
        /// </summary>
        /// <value>The tree support's automatic brim width for the current object.
        /// </value>
        [JsonPropertyOrder(53)]
        public double? TreeSupportBrimWidthOver
        {
            get
            {
                return this.dcw;
            }
            // The override applies only to the tree brim width. ClassicSupportBrimWidthOver is a
            // separate field.
            init
            {
                this.dcw = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the classic support's automatic brim width in mm for the 
        /// current object.
        /// </summary>
        /// <value>The classic support's automatic brim width for the current
        /// object.</value>
        [JsonPropertyOrder(54)]
        public double? ClassicSupportBrimWidthOver
        {
            get
            {
                return this.dcx;
            }
            // Null means the current object keeps ClassicSupportBrimWidth.
            init
            {
                this.dcx = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's top Z distance in mm.
        /// </summary>
        /// <value>The tree support's top Z distance.</value>
        [JsonPropertyOrder(55)]
        public double TreeSupportTopZDistance
        {
            get
            {
                // The top Z distance in mm is non-nullable, and a missing property keeps the
                // constructed value.
                return this.dcy;
            }
            init
            {
                this.dcy = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's top Z distance in mm for the current 
        /// object.
        /// </summary>
        /// <value>The tree support's top Z distance for the current object.</value>
        [JsonPropertyOrder(56)]
        public double? TreeSupportTopZDistanceOver
        {
            get
            {
                return this.dcz;
            }
            // Null means inherit TreeSupportTopZDistance, and any double, including 0.0, overrides
            // it.
            init
            {
                this.dcz = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's bottom Z distance in mm.
        /// </summary>
        /// <value>The tree support's bottom Z distance.</value>
        [JsonPropertyOrder(57)]
        public double TreeSupportBottomZDistance
        {
            get
            {
                // Top and bottom Z distances are separate fields with no enforced relation.
                return this.dda;
            }
            init
            {
                this.dda = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's bottom Z distance in mm for the current 
        /// object.
        /// </summary>
        /// <value>The tree support's bottom Z distance for the current object.</value>
        [JsonPropertyOrder(58)]
        public double? TreeSupportBottomZDistanceOver
        {
            get
            {
                return this.ddb;
            }
            // Null means inherit TreeSupportBottomZDistance.
            init
            {
                this.ddb = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the tree support should use 
        /// independent layer height.
        /// </summary>
        /// <value><c>true</c> if tree supports should use independent layer height;
        /// otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(59)]
        public bool TreeSupportUseIndependentLayerHeight
        {
            get
            {
                // This flag is stored apart from the min and max layer heights. The heights keep
                // their values when it is false.
                return this.ddc;
            }
            init
            {
                this.ddc = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the tree support of the current
        /// object should use independent layer height.
        /// </summary>
        /// <value><c>true</c> if the current object's tree supports should use
        /// independent layer height; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(60)]
        public bool? TreeSupportUseIndependentLayerHeightOver
        {
            get
            {
                return this.ddd;
            }
            // Null leaves TreeSupportUseIndependentLayerHeight in effect. False is an explicit
            // per-object disable.
            init
            {
                this.ddd = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's minimum layer height for independent layer 
        /// height.
        /// </summary>
        /// <value>The tree support's minimum layer height.</value>
        [JsonPropertyOrder(61)]
        public double TreeSupportMinLayerHeight
        {
            get
            {
                // Nothing here enforces that TreeSupportMinLayerHeight stays at or below
                // TreeSupportMaxLayerHeight. Min 0.3 with max 0.2 is stored as given.
                return this.dde;
            }
            init
            {
                this.dde = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's minimum layer height for independent layer 
        /// height of the current object.
        /// </summary>
        /// <value>The tree support's minimum layer height of the current object.
        /// </value>
        [JsonPropertyOrder(62)]
        public double? TreeSupportMinLayerHeightOver
        {
            get
            {
                return this.ddf;
            }
            // The min override is independent of the max override. For example, setting only this
            // one to 0.1 keeps the profile-wide maximum.
            init
            {
                this.ddf = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's maximum layer height for independent layer 
        /// height.
        /// </summary>
        /// <value>The tree support's maximum layer height.</value>
        [JsonPropertyOrder(63)]
        public double TreeSupportMaxLayerHeight
        {
            get
            {
                // The maximum layer height is stored unchanged and is not compared with the
                // minimum.
                return this.ddg;
            }
            init
            {
                this.ddg = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's maximum layer height for independent layer 
        /// height of the current object.
        /// </summary>
        /// <value>The tree support's maximum layer height of the current object.
        /// </value>
        [JsonPropertyOrder(64)]
        public double? TreeSupportMaxLayerHeightOver
        {
            get
            {
                return this.ddh;
            }
            // Null means inherit TreeSupportMaxLayerHeight for the current object.
            init
            {
                this.ddh = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's interface layers fill angle.
        /// </summary>
        /// <value>The tree support's interface layers fill angle.</value>
        [JsonPropertyOrder(65)]
        public double TreeSupportInterfaceFillAngle
        {
            get
            {
                // The fill angle is a double, so fractional degrees such as 22.5 are kept.
                return this.ddi;
            }
            init
            {
                this.ddi = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's interface layers fill angle of the
        /// current object.
        /// </summary>
        /// <value>The tree support's interface layers fill angle of the current
        /// object.</value>
        [JsonPropertyOrder(66)]
        public double? TreeSupportInterfaceFillAngleOver
        {
            get
            {
                return this.ddj;
            }
            // Null means the current object keeps TreeSupportInterfaceFillAngle.
            init
            {
                this.ddj = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's interface layer fill angle change step.
        /// </summary>
        /// <value>The tree support's interface layer fill angle change step.</value>
        [JsonPropertyOrder(67)]
        public double TreeSupportInterfaceFillAngleStep
        {
            get
            {
                // The step is stored separately from the starting angle. For example, a start of 0
                // with a step of 45 would describe 0, 45, 90 and so on, if the consumer applies it
                // per layer. The record itself does no arithmetic.
                return this.ddk;
            }
            init
            {
                this.ddk = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's interface layer fill angle change step
        /// of the current object.
        /// </summary>
        /// <value>The tree support's interface layer fill angle change step of
        /// the current object.</value>
        [JsonPropertyOrder(68)]
        public double? TreeSupportInterfaceFillAngleStepOver
        {
            get
            {
                return this.ddl;
            }
            // Null means inherit TreeSupportInterfaceFillAngleStep.
            init
            {
                this.ddl = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' body layer infill type.
        /// </summary>
        /// <value>The tree support's body layer infill type.</value>
        /// <remarks>0->Line, 1->Cubic, 2->Rectilinear, 3->Hybrid, 4->Honeycomb,
        /// 5->Three-way, 6->+ Terrain.</remarks>
        [JsonPropertyOrder(69)]
        public int TreeSupportBodyInfillType
        {
            get
            {
                // This is stored as a bare int. The code list in the remarks is not enforced, so
                // any int, including negatives, round-trips unchanged.
                return this.ddm;
            }
            init
            {
                this.ddm = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' body layer infill type of the current
        /// object.
        /// </summary>
        /// <value>The tree support's body layer infill type of the current
        /// object.</value>
        /// <remarks>0->Line, 1->Cubic, 2->Rectilinear, 3->Hybrid, 4->Honeycomb,
        /// 5->Three-way, 6->+ Terrain.</remarks>
        [JsonPropertyOrder(70)]
        public int? TreeSupportBodyInfillTypeOver
        {
            get
            {
                return this.ddn;
            }
            // The override uses the same code list as TreeSupportBodyInfillType and is likewise
            // unchecked. Null means inherit.
            init
            {
                this.ddn = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' interface layer infill type.
        /// </summary>
        /// <value>The tree support's interface layer infill type.</value>
        /// <remarks>0->Rectilinear, 1->Aligned rectilinear, 2->Grid, 3->Triangles,
        /// 4->Stars, 5->Cubic, 6->Line, 7->Concentric, 8->Honeycomb, 9->3D Honeycomb,
        /// 10->Gyroid, 11->Hilbert curve, 12->Archimedean chords, 13->Octagram spiral,
        /// 14->Adaptive cubic, 15->Support cubic, 16->Small floats(lightning),
        /// 17->Hybrid(automatically selected between grid and honeycomb),
        /// 18->Support base pattern, 20->Support grid, 21->Support lines,
        /// 22->Support rectilinear, 23->Concentric grid, 24->Crosshatch,
        /// 25->Zig-Zag, 26->Fractal, 27->Flexible.</remarks>
        [JsonPropertyOrder(71)]
        public int TreeSupportHybridNormalFillType
        {
            get
            {
                // The codes in the remarks differ from the body infill codes. The same number, for
                // example 5, names a different pattern here than in TreeSupportBodyInfillType.
                return this.ddo;
            }
            init
            {
                this.ddo = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' interface layer infill type of the
        /// current object.
        /// </summary>
        /// <value>The tree support's interface layer infill type of the current
        /// object.</value>
        /// <remarks>0->Rectilinear, 1->Aligned rectilinear, 2->Grid, 3->Triangles,
        /// 4->Stars, 5->Cubic, 6->Line, 7->Concentric, 8->Honeycomb, 9->3D Honeycomb,
        /// 10->Gyroid, 11->Hilbert curve, 12->Archimedean chords, 13->Octagram spiral,
        /// 14->Adaptive cubic, 15->Support cubic, 16->Small floats(lightning),
        /// 17->Hybrid(automatically selected between grid and honeycomb),
        /// 18->Support base pattern, 20->Support grid, 21->Support lines,
        /// 22->Support rectilinear, 23->Concentric grid, 24->Crosshatch,
        /// 25->Zig-Zag, 26->Fractal, 27->Flexible.</remarks>
        [JsonPropertyOrder(72)]
        public int? TreeSupportHybridNormalFillTypeOver
        {
            get
            {
                return this.ddp;
            }
            // The override is stored as an unchecked code. Null means inherit
            // TreeSupportHybridNormalFillType.
            init
            {
                this.ddp = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' body fill density.
        /// </summary>
        /// <value>The tree support's body fill density.</value>
        [JsonPropertyOrder(73)]
        public int TreeSupportBodyFillDensity
        {
            get
            {
                // The density is an int, so fractional values fail to deserialize.
                return this.ddq;
            }
            init
            {
                this.ddq = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' body fill density of the current object.
        /// </summary>
        /// <value>The tree support's body fill density of the current object.</value>
        [JsonPropertyOrder(74)]
        public int? TreeSupportBodyFillDensityOver
        {
            get
            {
                return this.ddr;
            }
            // Null means inherit TreeSupportBodyFillDensity, and 0 is a real override.
            init
            {
                this.ddr = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' body fill angle in degree.
        /// </summary>
        /// <value>The tree support's body fill angle.</value>
        [JsonPropertyOrder(75)]
        public double TreeSupportBodyFillAngle
        {
            get
            {
                // The body fill angle is in degrees, as a double, and has no range check.
                return this.dds;
            }
            init
            {
                this.dds = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' body fill angle in degree for the current
        /// object.
        /// </summary>
        /// <value>The tree support's body fill angle of the current object.</value>
        [JsonPropertyOrder(76)]
        public double? TreeSupportBodyFillAngleOver
        {
            get
            {
                return this.ddt;
            }
            // Null keeps TreeSupportBodyFillAngle for the current object.
            init
            {
                this.ddt = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' body fill angle change step in degree.
        /// </summary>
        /// <value>The tree support's body fill angle change step.</value>
        [JsonPropertyOrder(77)]
        public double TreeSupportBodyFillAngleStep
        {
            get
            {
                // The body angle step is independent of TreeSupportInterfaceFillAngleStep.
                return this.ddu;
            }
            init
            {
                this.ddu = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support' body fill angle change step in degree for
        /// the current object.
        /// </summary>
        /// <value>The tree support's body fill angle change step of the current
        /// object.</value>
        [JsonPropertyOrder(78)]
        public double? TreeSupportBodyFillAngleStepOver
        {
            get
            {
                return this.ddv;
            }
            // Null means inherit TreeSupportBodyFillAngleStep.
            init
            {
                this.ddv = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's wall count.
        /// </summary>
        /// <value>The tree support's wall count.</value>
        [JsonPropertyOrder(79)]
        public int TreeSupportWallCount
        {
            get
            {
                // The wall count is an int and is stored as given, including 0 or a negative
                // value.
                return this.ddw;
            }
            init
            {
                this.ddw = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's wall count of the current object.
        /// </summary>
        /// <value>The tree support's wall count of the current object.</value>
        [JsonPropertyOrder(80)]
        public int? TreeSupportWallCountOver
        {
            get
            {
                return this.ddx;
            }
            // Null means inherit TreeSupportWallCount.
            init
            {
                this.ddx = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's mode.
        /// </summary>
        /// <value>The tree support's mode.</value>
        /// <remarks>0->Automatic, 1->Normal, 2->Tree, 3->Organic.</remarks>
        [JsonPropertyOrder(81)]
        public int TreeSupportMode
        {
            get
            {
                // The mode codes 0 to 3 listed in the remarks are not checked here. A value of 7
                // is stored and serialized unchanged.
                return this.ddy;
            }
            init
            {
                this.ddy = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the tree support's mode of the current object.
        /// </summary>
        /// <value>The tree support's mode of the current object.</value>
        /// <remarks>0->Automatic, 1->Normal, 2->Tree, 3->Organic.</remarks>
        [JsonPropertyOrder(82)]
        public int? TreeSupportModeOver
        {
            get
            {
                return this.ddz;
            }
            // The override uses the same code list and is likewise unchecked. Null means inherit
            // TreeSupportMode.
            init
            {
                this.ddz = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether only the critical regions 
        /// should be supported by tree supports.
        /// </summary>
        /// <value><c>true</c> if only the critical regions should be supported
        /// by tree supports; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(83)]
        public bool TreeSupportCriticalRegionsOnly
        {
            get
            {
                // This flag is stored independently of TreeSupportMode.
                return this.dea;
            }
            init
            {
                this.dea = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether only the critical regions of
        /// the current object  should be supported by tree supports.
        /// </summary>
        /// <value><c>true</c> if only the critical regions of the current object
        /// should be supported by tree supports; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(84)]
        public bool? TreeSupportCriticalRegionsOnlyOver
        {
            get
            {
                return this.deb;
            }
            // Null leaves TreeSupportCriticalRegionsOnly in effect for the current object.
            init
            {
                this.deb = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether small overhangs should be
        /// removed by tree supports.
        /// </summary>
        /// <value><c>true</c> if small overhangs should be removed by tree supports;
        /// otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(85)]
        public bool TreeSupportRemoveSmallOverhangs
        {
            get
            {
                // This flag is independent of TreeSupportCriticalRegionsOnly, so both may be true
                // together.
                return this.dec;
            }
            init
            {
                this.dec = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether small overhangs of the current
        /// object should be removed by tree supports.
        /// </summary>
        /// <value><c>true</c> if small overhangs of the current object should be
        /// removed by tree supports; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(86)]
        public bool? TreeSupportRemoveSmallOverhangsOver
        {
            get
            {
                return this.ded;
            }
            // Null means inherit TreeSupportRemoveSmallOverhangs.
            init
            {
                this.ded = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's branch angle in degree.
        /// </summary>
        /// <value>The organic tree support's branch angle.</value>
        [JsonPropertyOrder(87)]
        public double OrganicTreeSupportBranchAngle
        {
            get
            {
                // This non-nullable organic angle is a separate field from the nullable
                // TreeSupportBranchAngle, and changing one leaves the other as it was.
                return this.dee;
            }
            init
            {
                this.dee = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's branch angle in degree of
        /// the current object.
        /// </summary>
        /// <value>The organic tree support's branch angle of the current object.
        /// </value>
        [JsonPropertyOrder(88)]
        public double? OrganicTreeSupportBranchAngleOver
        {
            get
            {
                return this.def;
            }
            // Null means inherit OrganicTreeSupportBranchAngle.
            init
            {
                this.def = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's preferred branch angle in 
        /// degree.
        /// </summary>
        /// <value>The organic tree support's preferred branch angle.</value>
        [JsonPropertyOrder(89)]
        public double OrganicTreeSupportPreferredBranchAngle
        {
            get
            {
                // The preferred angle is not compared with OrganicTreeSupportBranchAngle, and
                // either may be larger.
                return this.deg;
            }
            init
            {
                this.deg = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's preferred branch angle in 
        /// degree of the current object.
        /// </summary>
        /// <value>The organic tree support's preferred branch angle of the current
        /// object.</value>
        [JsonPropertyOrder(90)]
        public double? OrganicTreeSupportPreferredBranchAngleOver
        {
            get
            {
                return this.deh;
            }
            // Null means inherit OrganicTreeSupportPreferredBranchAngle.
            init
            {
                this.deh = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's branch distance in mm.
        /// </summary>
        /// <value>The organic tree support's branch distance.</value>
        [JsonPropertyOrder(91)]
        public double OrganicTreeSupportBranchDistance
        {
            get
            {
                // This organic distance is kept apart from the nullable TreeSupportBranchDistance.
                return this.dei;
            }
            init
            {
                this.dei = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's branch distance in mm of the
        /// current object.
        /// </summary>
        /// <value>The organic tree support's branch distance of the current object.
        /// </value>
        [JsonPropertyOrder(92)]
        public double? OrganicTreeSupportBranchDistanceOver
        {
            get
            {
                return this.dej;
            }
            // Null means inherit OrganicTreeSupportBranchDistance.
            init
            {
                this.dej = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's branch diameter in mm.
        /// </summary>
        /// <value>The organic tree support's branch diameter.</value>
        [JsonPropertyOrder(93)]
        public double OrganicTreeSupportBranchDiameter
        {
            get
            {
                // This organic diameter is kept apart from the nullable TreeSupportBranchDiameter.
                return this.dek;
            }
            init
            {
                this.dek = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's branch diameter in mm of the
        /// current object.
        /// </summary>
        /// <value>The organic tree support's branch diameter of the current object.
        /// </value>
        [JsonPropertyOrder(94)]
        public double? OrganicTreeSupportBranchDiameterOver
        {
            get
            {
                return this.del;
            }
            // Null means inherit OrganicTreeSupportBranchDiameter.
            init
            {
                this.del = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's tip diameter angle in degree.
        /// </summary>
        /// <value>The organic tree support's tip diameter angle.</value>
        [JsonPropertyOrder(95)]
        public double OrganicTreeSupportTipDiameter
        {
            get
            {
                // The value is returned as stored, and no conversion is applied on read.
                return this.dem;
            }
            init
            {
                this.dem = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's tip diameter angle in degree
        /// of the current object.
        /// </summary>
        /// <value>The organic tree support's tip diameter angle of the current
        /// object.</value>
        [JsonPropertyOrder(96)]
        public double? OrganicTreeSupportTipDiameterOver
        {
            get
            {
                return this.den;
            }
            // Null means inherit OrganicTreeSupportTipDiameter.
            init
            {
                this.den = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's top density.
        /// </summary>
        /// <value>The organic tree support's top density.</value>
        [JsonPropertyOrder(97)]
        public int OrganicTreeSupportTopDensity
        {
            get
            {
                // The top density is an int, and a fractional JSON number fails to load.
                return this.deo;
            }
            init
            {
                this.deo = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the organic tree support's top density of the current object.
        /// </summary>
        /// <value>The organic tree support's top density of the current object.</value>
        [JsonPropertyOrder(98)]
        public int? OrganicTreeSupportTopDensityOver
        {
            get
            {
                return this.dep;
            }
            // Null means inherit OrganicTreeSupportTopDensity, and 0 counts as an override.
            init
            {
                this.dep = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's print speed 
        /// (0, for non-modifier objects only).
        /// </summary>
        /// <value>The wipe tower's print speed.</value>
        [JsonPropertyOrder(99)]
        public int? WipeTowerPrintSpeed
        {
            get
            {
                // The print speed is a nullable int at profile level, so null and the documented 0
                // are distinct stored states.
                return this.deq;
            }
            init
            {
                this.deq = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the wipe tower's print speed of the current object 
        /// (0, for non-modifier objects only).
        /// </summary>
        /// <value>The wipe tower's print speed of the current object.</value>
        [JsonPropertyOrder(100)]
        public int? WipeTowerPrintSpeedOver
        {
            get
            {
                return this.der;
            }
            // The override is stored as given. The record does not separate modifier objects from
            // other objects.
            init
            {
                this.der = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the arc fitting should be 
        /// enabled.
        /// </summary>
        /// <value><c>true</c> if the arc fitting should be enabled; otherwise,
        /// <c>false</c>.</value>
        [JsonPropertyOrder(101)]
        public bool EnableArcFitting
        {
            get
            {
                // This is a plain bool, and with default serializer options JSON strings are not
                // coerced into it.
                return this.des;
            }
            init
            {
                this.des = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the arc fitting of the current
        /// object should be enabled.
        /// </summary>
        /// <value><c>true</c> if the arc fitting of the current object should be
        /// enabled; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(102)]
        public bool? EnableArcFittingOver
        {
            get
            {
                return this.det;
            }
            // Null leaves EnableArcFitting in effect. False explicitly disables arc fitting for
            // the object.
            init
            {
                this.det = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the object will be manipulated
        /// to be in the spiral vase mode.
        /// </summary>
        /// <value><c>true</c> if the object should be manipulated to be in the
        /// spiral vase mode; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(103)]
        public bool IsSpiralVase
        {
            get
            {
                // This flag is independent of the support and infill settings, and none of them
                // are changed when it is set.
                return this.deu;
            }
            init
            {
                this.deu = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the current object will be
        /// manipulated to be in the spiral vase mode.
        /// </summary>
        /// <value><c>true</c> if the current object should be manipulated
        /// to be in the spiral vase mode; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(104)]
        public bool? IsSpiralVaseOver
        {
            get
            {
                return this.dev;
            }
            // Null means inherit IsSpiralVase for the current object.
            init
            {
                this.dev = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's length in mm.
        /// </summary>
        /// <value>The priming line's length.</value>
        [JsonPropertyOrder(105)]
        public double PrimingLineLength
        {
            get
            {
                // The priming line length is in mm and is stored unchanged, including 0.
                return this.dew;
            }
            init
            {
                this.dew = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's length in mm of the current object.
        /// </summary>
        /// <value>The priming line's length of the current object.</value>
        [JsonPropertyOrder(106)]
        public double? PrimingLineLengthOver
        {
            get
            {
                return this.dex;
            }
            // Null means inherit PrimingLineLength.
            init
            {
                this.dex = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's center position in x-axis in mm.
        /// </summary>
        /// <value>The priming line's center position in x-axis.</value>
        [JsonPropertyOrder(107)]
        public double PrimingLineCenterPosX
        {
            get
            {
                // The centre X is independent of the centre Y, and neither is checked against bed
                // bounds.
                return this.dey;
            }
            init
            {
                this.dey = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's center position in x-axis in mm of 
        /// the current object.
        /// </summary>
        /// <value>The priming line's center position in x-axis of the current
        /// object.</value>
        [JsonPropertyOrder(108)]
        public double? PrimingLineCenterPosXOver
        {
            get
            {
                return this.dez;
            }
            // Only X is overridden here. For example, 12.0 here with PrimingLineCenterPosYOver
            // null gives centre (12.0, PrimingLineCenterPosY).
            init
            {
                this.dez = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's center position in y-axis in mm.
        /// </summary>
        /// <value>The priming line's center position in y-axis.</value>
        [JsonPropertyOrder(109)]
        public double PrimingLineCenterPosY
        {
            get
            {
                // The centre Y is returned as stored.
                return this.dfa;
            }
            init
            {
                this.dfa = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's center position in y-axis in mm of 
        /// the current object.
        /// </summary>
        /// <value>The priming line's center position in y-axis of the current
        /// object.</value>
        [JsonPropertyOrder(110)]
        public double? PrimingLineCenterPosYOver
        {
            get
            {
                return this.dfb;
            }
            // Null means inherit PrimingLineCenterPosY.
            init
            {
                this.dfb = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's width in mm.
        /// </summary>
        /// <value>The priming line's width.</value>
        [JsonPropertyOrder(111)]
        public double PrimingLineWidth
        {
            get
            {
                // Width and height are separate doubles with no relation enforced.
                return this.dfc;
            }
            init
            {
                this.dfc = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's width in mm of the current object.
        /// </summary>
        /// <value>The priming line's width of the current object.</value>
        [JsonPropertyOrder(112)]
        public double? PrimingLineWidthOver
        {
            get
            {
                return this.dfd;
            }
            // Null means inherit PrimingLineWidth.
            init
            {
                this.dfd = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's height in mm.
        /// </summary>
        /// <value>The priming line's height.</value>
        [JsonPropertyOrder(113)]
        public double PrimingLineHeight
        {
            get
            {
                // The height is stored unchanged and is not compared with any layer height.
                return this.dfe;
            }
            init
            {
                this.dfe = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the priming line's height in mm of the current object.
        /// </summary>
        /// <value>The priming line's height of the current object.</value>
        [JsonPropertyOrder(114)]
        public double? PrimingLineHeightOver
        {
            get
            {
                return this.dff;
            }
            // Null means inherit PrimingLineHeight.
            init
            {
                this.dff = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the infill extend's length into perimeter ratio in percent
        /// for the solid infill.
        /// </summary>
        /// <value>The infill extend's length into perimeter ratio of the solid 
        /// infill.</value>
        [JsonPropertyOrder(115)]
        public double InfillExtendIntoPerimeterRatioPlasticSolid
        {
            get
            {
                // The ratio is in percent, so 50 means half, not 0.5, and nothing clamps it to 0
                // to 100.
                return this.dfg;
            }
            init
            {
                this.dfg = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the infill extend's length into perimeter ratio in percent
        /// for the solid infill of the current object.
        /// </summary>
        /// <value>The infill extend's length into perimeter ratio of the solid 
        /// infill for the current object.</value>
        [JsonPropertyOrder(116)]
        public double? InfillExtendIntoPerimeterRatioPlasticSolidOver
        {
            get
            {
                return this.dfh;
            }
            // Null means inherit InfillExtendIntoPerimeterRatioPlasticSolid for the current
            // object.
            init
            {
                this.dfh = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the infill extend's length into perimeter ratio in percent
        /// for the cellular infill.
        /// </summary>
        /// <value>The infill extend's length into perimeter ratio of the cellular 
        /// infill.</value>
        [JsonPropertyOrder(117)]
        public double InfillExtendIntoPerimeterRatioPlasticCellular
        {
            get
            {
                // The cellular ratio is kept apart from the solid ratio, and either may change
                // without the other.
                return this.dfi;
            }
            init
            {
                this.dfi = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the infill extend's length into perimeter ratio in percent
        /// for the cellular infill of the current object.
        /// </summary>
        /// <value>The infill extend's length into perimeter ratio of the cellular 
        /// infill for the current object.</value>
        [JsonPropertyOrder(118)]
        public double? InfillExtendIntoPerimeterRatioPlasticCellularOver
        {
            get
            {
                return this.dfj;
            }
            // Null means inherit InfillExtendIntoPerimeterRatioPlasticCellular.
            init
            {
                this.dfj = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the adjust seam's start position
        /// for plastic objects should be enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the adjust seam's start position for plastic objects 
        /// should be enabled; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(119)]
        public bool? EnableAdjustSeamStartPositionPlastic
        {
            get
            {
                // This seam setting is nullable but has no Over counterpart. Null simply means
                // unset, not "inherit".
                return this.dfk;
            }
            init
            {
                this.dfk = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the seam's start position type for plastic models.
        /// </summary>
        /// <value>The seam's start position type for plastic models.</value>
        /// <remarks>0->Random, 1->Aligned, 2->Back, 3->Nearest to central location,
        /// 4->Automatic(selected by XY position).</remarks>
        [JsonPropertyOrder(120)]
        public int? SeamStartPositionTypePlastic
        {
            get
            {
                // This seam code follows the remarks list, and values outside it are stored
                // unchanged.
                return this.dfl;
            }
            init
            {
                this.dfl = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the seam's start position offset in mm for plastic models.
        /// </summary>
        /// <value>The seam's start position offset for plastic models.</value>
        [JsonPropertyOrder(121)]
        public double? SeamStartPositionOffsetPlastic
        {
            get
            {
                return this.dfm;
            }
            // The offset in mm is stored even when EnableAdjustSeamStartPositionPlastic is false
            // or null, because the two fields are not linked.
            init
            {
                this.dfm = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets a value indicating whether the adjust seam's distribution
        /// position for plastic objects should be enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the adjust seam's distribution position for plastic 
        /// objects should be enabled; otherwise, <c>false</c>.</value>
        [JsonPropertyOrder(122)]
        public bool? EnableAdjustSeamDistributionPositionPlastic
        {
            get
            {
                // This flag is independent of EnableAdjustSeamStartPositionPlastic.
                return this.dfn;
            }
            init
            {
                this.dfn = value;
            }
        }
        //**********************************************************************
        /// <summary>
        /// Gets or sets the seam's distribution position type for plastic models.
        /// </summary>
        /// <value>The seam's distribution position type for plastic models.</value>
        /// <remarks>0->Rear, 1->Aligned.</remarks>
        [JsonPropertyOrder(123)]
        public int? SeamDistributionPositionTypePlastic
        {
            get
            {
                // The codes 0 (Rear) and 1 (Aligned) do not match the start-position codes. For
                // example, 1 means Aligned in both lists, but 0 means Rear here and Random in
                // SeamStartPositionTypePlastic.
                return this.dfo;
            }
            init
            {
                this.dfo = value;
            }
        }
        #endregion
    }
}
