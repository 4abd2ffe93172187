internal sealed partial class CallbackHost
{
    /// <summary>
    /// Static class, so it cannot be instantiated, and each field below has exactly one copy shared
    /// by all of CallbackHost. Because the class is private and nested, its public fields are
    /// reachable only from code inside CallbackHost, in any of its partial declarations, and from
    /// types nested in it. No lock, volatile or Interlocked is used here, so if several threads
    /// read and write a slot, the code that uses it must coordinate that access.
    /// </summary>
    private static class SlotStore
    {
        /// <summary>
        /// None of the fields has an initializer, so each one starts at the default value of Slot
        /// until code assigns it. That default is null if Slot is a reference type, or all fields
        /// zeroed if it is a value type. These are separate named fields, not an array, so a slot
        /// can't be picked by an index computed at run time. Every access names its field directly,
        /// and holding another slot means declaring one more field.
        /// </summary>
        public static Slot Slot001;
        public static Slot Slot002;
        public static Slot Slot003;
        public static Slot Slot004;
        public static Slot Slot005;
        public static Slot Slot006;
        public static Slot Slot007;
        public static Slot Slot008;
        public static Slot Slot009;
        public static Slot Slot010;
        public static Slot Slot011;
        public static Slot Slot012;
        public static Slot Slot013;
        public static Slot Slot014;
        public static Slot Slot015;
        public static Slot Slot016;
        public static Slot Slot017;
        public static Slot Slot018;
        public static Slot Slot019;
        public static Slot Slot020;
        public static Slot Slot021;
        public static Slot Slot022;
        public static Slot Slot023;
        public static Slot Slot024;
        public static Slot Slot025;
        public static Slot Slot026;
        public static Slot Slot027;
        public static Slot Slot028;
        public static Slot Slot029;
        public static Slot Slot030;
        public static Slot Slot031;
        public static Slot Slot032;
        public static Slot Slot033;
        public static Slot Slot034;
        public static Slot Slot035;
        public static Slot Slot036;
        public static Slot Slot037;
        public static Slot Slot038;
        public static Slot Slot039;
        public static Slot Slot040;
        public static Slot Slot041;
        public static Slot Slot042;
        public static Slot Slot043;
        public static Slot Slot044;
        public static Slot Slot045;
        public static Slot Slot046;
        public static Slot Slot047;
        public static Slot Slot048;
        public static Slot Slot049;
        public static Slot Slot050;
        public static Slot Slot051;
        public static Slot Slot052;
        public static Slot Slot053;
        public static Slot Slot054;
        public static Slot Slot055;
        public static Slot Slot056;
        public static Slot Slot057;
        public static Slot Slot058;
        public static Slot Slot059;
        public static Slot Slot060;
        public static Slot Slot061;
        public static Slot Slot062;
        public static Slot Slot063;
        public static Slot Slot064;
        public static Slot Slot065;
        public static Slot Slot066;
        public static Slot Slot067;
        public static Slot Slot068;
        public static Slot Slot069;
        public static Slot Slot070;
        public static Slot Slot071;
        public static Slot Slot072;
        public static Slot Slot073;
        public static Slot Slot074;
        public static Slot Slot075;
        public static Slot Slot076;
        public static Slot Slot077;
        public static Slot Slot078;
        public static Slot Slot079;
        public static Slot Slot080;
        public static Slot Slot081;
        public static Slot Slot082;
        public static Slot Slot083;
        public static Slot Slot084;
        public static Slot Slot085;
        public static Slot Slot086;
        public static Slot Slot087;
        public static Slot Slot088;
        public static Slot Slot089;
        public static Slot Slot090;
        public static Slot Slot091;
        public static Slot Slot092;
        public static Slot Slot093;
        public static Slot Slot094;
        public static Slot Slot095;
        public static Slot Slot096;
        public static Slot Slot097;
        public static Slot Slot098;
        public static Slot Slot099;
        /// <summary>
        /// The suffixes are zero-padded to three digits, so sorting the names as text matches their
        /// numeric order. For example, Slot100 comes after Slot099 instead of after Slot010. The
        /// numbering runs from Slot001 to Slot205 without gaps.
        /// </summary>
        public static Slot Slot100;
        public static Slot Slot101;
        public static Slot Slot102;
        public static Slot Slot103;
        public static Slot Slot104;
        public static Slot Slot105;
        public static Slot Slot106;
        public static Slot Slot107;
        public static Slot Slot108;
        public static Slot Slot109;
        public static Slot Slot110;
        public static Slot Slot111;
        public static Slot Slot112;
        public static Slot Slot113;
        public static Slot Slot114;
        public static Slot Slot115;
        public static Slot Slot116;
        public static Slot Slot117;
        public static Slot Slot118;
        public static Slot Slot119;
        public static Slot Slot120;
        public static Slot Slot121;
        public static Slot Slot122;
        public static Slot Slot123;
        public static Slot Slot124;
        public static Slot Slot125;
        public static Slot Slot126;
        public static Slot Slot127;
        public static Slot Slot128;
        public static Slot Slot129;
        public static Slot Slot130;
        public static Slot Slot131;
        public static Slot Slot132;
        public static Slot Slot133;
        public static Slot Slot134;
        public static Slot Slot135;
        public static Slot Slot136;
        public static Slot Slot137;
        public static Slot Slot138;
        public static Slot Slot139;
        public static Slot Slot140;
        public static Slot Slot141;
        public static Slot Slot142;
        public static Slot Slot143;
        public static Slot Slot144;
        public static Slot Slot145;
        public static Slot Slot146;
        public static Slot Slot147;
        public static Slot Slot148;
        public static Slot Slot149;
        public static Slot Slot150;
        public static Slot Slot151;
        public static Slot Slot152;
        public static Slot Slot153;
        public static Slot Slot154;
        public static Slot Slot155;
        public static Slot Slot156;
        public static Slot Slot157;
        public static Slot Slot158;
        public static Slot Slot159;
        public static Slot Slot160;
        public static Slot Slot161;
        public static Slot Slot162;
        public static Slot Slot163;
        public static Slot Slot164;
        public static Slot Slot165;
        public static Slot Slot166;
        public static Slot Slot167;
        public static Slot Slot168;
        public static Slot Slot169;
        public static Slot Slot170;
        public static Slot Slot171;
        public static Slot Slot172;
        public static Slot Slot173;
        public static Slot Slot174;
        public static Slot Slot175;
        public static Slot Slot176;
        public static Slot Slot177;
        public static Slot Slot178;
        public static Slot Slot179;
        public static Slot Slot180;
        public static Slot Slot181;
        public static Slot Slot182;
        public static Slot Slot183;
        public static Slot Slot184;
        public static Slot Slot185;
        public static Slot Slot186;
        public static Slot Slot187;
        public static Slot Slot188;
        public static Slot Slot189;
        public static Slot Slot190;
        public static Slot Slot191;
        public static Slot Slot192;
        public static Slot Slot193;
        public static Slot Slot194;
        public static Slot Slot195;
        public static Slot Slot196;
        public static Slot Slot197;
        public static Slot Slot198;
        public static Slot Slot199;
        public static Slot Slot200;
        public static Slot Slot201;
        public static Slot Slot202;
        public static Slot Slot203;
        public static Slot Slot204;
        /// <summary>
        /// This is the last of the 205 slots. Each one is referenced by name, so renaming or
        /// removing a field makes every use of it inside CallbackHost fail to compile, and the
        /// mistake shows up at build time. Adding a field needs no other change in this class.
        /// </summary>
        public static Slot Slot205;
    }
}
