/*
 * Builds a lookup table that maps an integer id, read from each of 205 fields of a SchemaSource,
 * to a Binding that pairs that field with an Accessor. Each Accessor wraps one Access method and
 * is created only when its AccessorCache slot is null; otherwise the instance already in that slot
 * is reused. As a result, successive builds get fresh Binding objects and a fresh dictionary, but
 * they share whatever accessors the slots hold. The method makes one straight pass of Add calls
 * and hands the finished table to its caller.
 */
using System.Collections.Generic;

internal sealed partial class NodeTableBuilder
{
    /// <summary>
    /// Takes a SchemaSource and returns a new dictionary of 205 entries, keyed by each field's
    /// GetId result. The ids must be pairwise distinct, because Dictionary.Add throws
    /// ArgumentException on a duplicate key. If that happens, the exception leaves the method and
    /// no table is returned. Any accessors created on lines before the failing one stay in their
    /// cache slots, so a retry reuses them instead of building new ones.
    /// </summary>
    private static Dictionary<int, Binding> BuildTable(SchemaSource a)
	{
		// The initial capacity is 256 and the method adds 205 entries. Because 205 stays below
		// 256, the dictionary never has to grow or rehash during the adds. Adding about 50 more
		// entries would push past the capacity, which only costs a resize and does not change the
		// result.
		Dictionary<int, Binding> c = new Dictionary<int, Binding>(256);
		// The ?? operator checks Slot128 first. On the first build Slot128 is null, so a new
		// Accessor around Access082 is created, stored in Slot128, and also passed to Binding,
		// since an assignment expression yields the value it assigned. On a later build Slot128 is
		// no longer null, so the right side is never evaluated and the stored instance is reused.
		c.Add(a.Field131.GetId(), new Binding(a.Field131, AccessorCache.Slot128 ?? (AccessorCache.Slot128 = new Accessor(Access082))));
		// The numbers in each line's field, slot and access names bear no relation to one another:
		// here Field020 goes with Slot078 and Access329. When editing an entry, all three names
		// must be matched by hand, because no numbering scheme ties them together.
		c.Add(a.Field020.GetId(), new Binding(a.Field020, AccessorCache.Slot078 ?? (AccessorCache.Slot078 = new Accessor(Access329))));
		c.Add(a.Field159.GetId(), new Binding(a.Field159, AccessorCache.Slot090 ?? (AccessorCache.Slot090 = new Accessor(Access154))));
		c.Add(a.Field142.GetId(), new Binding(a.Field142, AccessorCache.Slot088 ?? (AccessorCache.Slot088 = new Accessor(Access204))));
		c.Add(a.Field203.GetId(), new Binding(a.Field203, AccessorCache.Slot169 ?? (AccessorCache.Slot169 = new Accessor(Access184))));
		c.Add(a.Field217.GetId(), new Binding(a.Field217, AccessorCache.Slot045 ?? (AccessorCache.Slot045 = new Accessor(Access299))));
		c.Add(a.Field120.GetId(), new Binding(a.Field120, AccessorCache.Slot138 ?? (AccessorCache.Slot138 = new Accessor(Access246))));
		c.Add(a.Field098.GetId(), new Binding(a.Field098, AccessorCache.Slot113 ?? (AccessorCache.Slot113 = new Accessor(Access326))));
		c.Add(a.Field071.GetId(), new Binding(a.Field071, AccessorCache.Slot186 ?? (AccessorCache.Slot186 = new Accessor(Access325))));
		c.Add(a.Field107.GetId(), new Binding(a.Field107, AccessorCache.Slot005 ?? (AccessorCache.Slot005 = new Accessor(Access195))));
		c.Add(a.Field058.GetId(), new Binding(a.Field058, AccessorCache.Slot042 ?? (AccessorCache.Slot042 = new Accessor(Access268))));
		// On a second call to BuildTable, Slot115 already holds the Accessor created around
		// Access103 by the first call. Field141's new Binding in the second table therefore refers
		// to the very same Accessor object as the Binding in the first table.
		c.Add(a.Field141.GetId(), new Binding(a.Field141, AccessorCache.Slot115 ?? (AccessorCache.Slot115 = new Accessor(Access103))));
		c.Add(a.Field175.GetId(), new Binding(a.Field175, AccessorCache.Slot127 ?? (AccessorCache.Slot127 = new Accessor(Access352))));
		c.Add(a.Field024.GetId(), new Binding(a.Field024, AccessorCache.Slot163 ?? (AccessorCache.Slot163 = new Accessor(Access027))));
		c.Add(a.Field169.GetId(), new Binding(a.Field169, AccessorCache.Slot199 ?? (AccessorCache.Slot199 = new Accessor(Access293))));
		c.Add(a.Field080.GetId(), new Binding(a.Field080, AccessorCache.Slot008 ?? (AccessorCache.Slot008 = new Accessor(Access229))));
		c.Add(a.Field172.GetId(), new Binding(a.Field172, AccessorCache.Slot060 ?? (AccessorCache.Slot060 = new Accessor(Access193))));
		c.Add(a.Field057.GetId(), new Binding(a.Field057, AccessorCache.Slot093 ?? (AccessorCache.Slot093 = new Accessor(Access040))));
		c.Add(a.Field053.GetId(), new Binding(a.Field053, AccessorCache.Slot177 ?? (AccessorCache.Slot177 = new Accessor(Access228))));
		c.Add(a.Field112.GetId(), new Binding(a.Field112, AccessorCache.Slot178 ?? (AccessorCache.Slot178 = new Accessor(Access275))));
		c.Add(a.Field219.GetId(), new Binding(a.Field219, AccessorCache.Slot185 ?? (AccessorCache.Slot185 = new Accessor(Access081))));
		// Field025.GetId() is evaluated once, at the moment this Add runs. The table keeps that
		// value as the key. If the id the field reports changes after the build, the old key stays
		// in the dictionary until a new table is built.
		c.Add(a.Field025.GetId(), new Binding(a.Field025, AccessorCache.Slot023 ?? (AccessorCache.Slot023 = new Accessor(Access190))));
		c.Add(a.Field166.GetId(), new Binding(a.Field166, AccessorCache.Slot063 ?? (AccessorCache.Slot063 = new Accessor(Access160))));
		c.Add(a.Field213.GetId(), new Binding(a.Field213, AccessorCache.Slot141 ?? (AccessorCache.Slot141 = new Accessor(Access310))));
		c.Add(a.Field145.GetId(), new Binding(a.Field145, AccessorCache.Slot015 ?? (AccessorCache.Slot015 = new Accessor(Access159))));
		c.Add(a.Field033.GetId(), new Binding(a.Field033, AccessorCache.Slot009 ?? (AccessorCache.Slot009 = new Accessor(Access111))));
		c.Add(a.Field153.GetId(), new Binding(a.Field153, AccessorCache.Slot119 ?? (AccessorCache.Slot119 = new Accessor(Access258))));
		c.Add(a.Field207.GetId(), new Binding(a.Field207, AccessorCache.Slot066 ?? (AccessorCache.Slot066 = new Accessor(Access169))));
		c.Add(a.Field193.GetId(), new Binding(a.Field193, AccessorCache.Slot092 ?? (AccessorCache.Slot092 = new Accessor(Access091))));
		c.Add(a.Field173.GetId(), new Binding(a.Field173, AccessorCache.Slot079 ?? (AccessorCache.Slot079 = new Accessor(Access320))));
		c.Add(a.Field070.GetId(), new Binding(a.Field070, AccessorCache.Slot098 ?? (AccessorCache.Slot098 = new Accessor(Access203))));
		c.Add(a.Field027.GetId(), new Binding(a.Field027, AccessorCache.Slot049 ?? (AccessorCache.Slot049 = new Accessor(Access139))));
		c.Add(a.Field201.GetId(), new Binding(a.Field201, AccessorCache.Slot074 ?? (AccessorCache.Slot074 = new Accessor(Access252))));
		c.Add(a.Field066.GetId(), new Binding(a.Field066, AccessorCache.Slot069 ?? (AccessorCache.Slot069 = new Accessor(Access059))));
		c.Add(a.Field228.GetId(), new Binding(a.Field228, AccessorCache.Slot189 ?? (AccessorCache.Slot189 = new Accessor(Access209))));
		c.Add(a.Field021.GetId(), new Binding(a.Field021, AccessorCache.Slot047 ?? (AccessorCache.Slot047 = new Accessor(Access182))));
		// If Field096.GetId() returned the same id as any field added earlier, this Add would
		// throw. The throw happens on the later of the two lines, and Slot196 would already have
		// been filled, because the Binding argument is evaluated before Add checks the key.
		c.Add(a.Field096.GetId(), new Binding(a.Field096, AccessorCache.Slot196 ?? (AccessorCache.Slot196 = new Accessor(Access118))));
		c.Add(a.Field198.GetId(), new Binding(a.Field198, AccessorCache.Slot166 ?? (AccessorCache.Slot166 = new Accessor(Access358))));
		c.Add(a.Field039.GetId(), new Binding(a.Field039, AccessorCache.Slot135 ?? (AccessorCache.Slot135 = new Accessor(Access309))));
		c.Add(a.Field204.GetId(), new Binding(a.Field204, AccessorCache.Slot077 ?? (AccessorCache.Slot077 = new Accessor(Access071))));
		c.Add(a.Field078.GetId(), new Binding(a.Field078, AccessorCache.Slot117 ?? (AccessorCache.Slot117 = new Accessor(Access087))));
		c.Add(a.Field031.GetId(), new Binding(a.Field031, AccessorCache.Slot053 ?? (AccessorCache.Slot053 = new Accessor(Access202))));
		c.Add(a.Field149.GetId(), new Binding(a.Field149, AccessorCache.Slot072 ?? (AccessorCache.Slot072 = new Accessor(Access126))));
		c.Add(a.Field095.GetId(), new Binding(a.Field095, AccessorCache.Slot054 ?? (AccessorCache.Slot054 = new Accessor(Access042))));
		c.Add(a.Field171.GetId(), new Binding(a.Field171, AccessorCache.Slot125 ?? (AccessorCache.Slot125 = new Accessor(Access107))));
		c.Add(a.Field067.GetId(), new Binding(a.Field067, AccessorCache.Slot099 ?? (AccessorCache.Slot099 = new Accessor(Access144))));
		c.Add(a.Field215.GetId(), new Binding(a.Field215, AccessorCache.Slot076 ?? (AccessorCache.Slot076 = new Accessor(Access335))));
		c.Add(a.Field076.GetId(), new Binding(a.Field076, AccessorCache.Slot146 ?? (AccessorCache.Slot146 = new Accessor(Access047))));
		c.Add(a.Field093.GetId(), new Binding(a.Field093, AccessorCache.Slot011 ?? (AccessorCache.Slot011 = new Accessor(Access013))));
		c.Add(a.Field224.GetId(), new Binding(a.Field224, AccessorCache.Slot013 ?? (AccessorCache.Slot013 = new Accessor(Access234))));
		c.Add(a.Field205.GetId(), new Binding(a.Field205, AccessorCache.Slot188 ?? (AccessorCache.Slot188 = new Accessor(Access207))));
		// Every line reads and writes its own named slot. If two lines were ever given the same
		// slot, the second one would find the slot already filled and silently take the first
		// line's Accessor, even though its own Access method differs, because the right side of ??
		// would never run.
		c.Add(a.Field052.GetId(), new Binding(a.Field052, AccessorCache.Slot171 ?? (AccessorCache.Slot171 = new Accessor(Access044))));
		c.Add(a.Field185.GetId(), new Binding(a.Field185, AccessorCache.Slot164 ?? (AccessorCache.Slot164 = new Accessor(Access242))));
		c.Add(a.Field158.GetId(), new Binding(a.Field158, AccessorCache.Slot075 ?? (AccessorCache.Slot075 = new Accessor(Access102))));
		c.Add(a.Field117.GetId(), new Binding(a.Field117, AccessorCache.Slot094 ?? (AccessorCache.Slot094 = new Accessor(Access053))));
		c.Add(a.Field109.GetId(), new Binding(a.Field109, AccessorCache.Slot061 ?? (AccessorCache.Slot061 = new Accessor(Access017))));
		c.Add(a.Field064.GetId(), new Binding(a.Field064, AccessorCache.Slot044 ?? (AccessorCache.Slot044 = new Accessor(Access292))));
		c.Add(a.Field163.GetId(), new Binding(a.Field163, AccessorCache.Slot165 ?? (AccessorCache.Slot165 = new Accessor(Access225))));
		c.Add(a.Field044.GetId(), new Binding(a.Field044, AccessorCache.Slot181 ?? (AccessorCache.Slot181 = new Accessor(Access163))));
		c.Add(a.Field086.GetId(), new Binding(a.Field086, AccessorCache.Slot131 ?? (AccessorCache.Slot131 = new Accessor(Access033))));
		c.Add(a.Field200.GetId(), new Binding(a.Field200, AccessorCache.Slot038 ?? (AccessorCache.Slot038 = new Accessor(Access142))));
		c.Add(a.Field214.GetId(), new Binding(a.Field214, AccessorCache.Slot124 ?? (AccessorCache.Slot124 = new Accessor(Access098))));
		c.Add(a.Field059.GetId(), new Binding(a.Field059, AccessorCache.Slot192 ?? (AccessorCache.Slot192 = new Accessor(Access085))));
		c.Add(a.Field094.GetId(), new Binding(a.Field094, AccessorCache.Slot201 ?? (AccessorCache.Slot201 = new Accessor(Access043))));
		c.Add(a.Field056.GetId(), new Binding(a.Field056, AccessorCache.Slot085 ?? (AccessorCache.Slot085 = new Accessor(Access009))));
		c.Add(a.Field062.GetId(), new Binding(a.Field062, AccessorCache.Slot046 ?? (AccessorCache.Slot046 = new Accessor(Access006))));
		// Binding receives the field object itself along with the accessor. A lookup by id
		// therefore returns the field that produced the id, not just a handle to access it.
		c.Add(a.Field073.GetId(), new Binding(a.Field073, AccessorCache.Slot051 ?? (AccessorCache.Slot051 = new Accessor(Access104))));
		c.Add(a.Field151.GetId(), new Binding(a.Field151, AccessorCache.Slot147 ?? (AccessorCache.Slot147 = new Accessor(Access168))));
		c.Add(a.Field133.GetId(), new Binding(a.Field133, AccessorCache.Slot036 ?? (AccessorCache.Slot036 = new Accessor(Access066))));
		c.Add(a.Field130.GetId(), new Binding(a.Field130, AccessorCache.Slot156 ?? (AccessorCache.Slot156 = new Accessor(Access208))));
		c.Add(a.Field126.GetId(), new Binding(a.Field126, AccessorCache.Slot144 ?? (AccessorCache.Slot144 = new Accessor(Access314))));
		c.Add(a.Field156.GetId(), new Binding(a.Field156, AccessorCache.Slot193 ?? (AccessorCache.Slot193 = new Accessor(Access260))));
		c.Add(a.Field018.GetId(), new Binding(a.Field018, AccessorCache.Slot043 ?? (AccessorCache.Slot043 = new Accessor(Access353))));
		c.Add(a.Field106.GetId(), new Binding(a.Field106, AccessorCache.Slot205 ?? (AccessorCache.Slot205 = new Accessor(Access011))));
		c.Add(a.Field060.GetId(), new Binding(a.Field060, AccessorCache.Slot031 ?? (AccessorCache.Slot031 = new Accessor(Access075))));
		c.Add(a.Field105.GetId(), new Binding(a.Field105, AccessorCache.Slot018 ?? (AccessorCache.Slot018 = new Accessor(Access177))));
		c.Add(a.Field182.GetId(), new Binding(a.Field182, AccessorCache.Slot175 ?? (AccessorCache.Slot175 = new Accessor(Access291))));
		c.Add(a.Field196.GetId(), new Binding(a.Field196, AccessorCache.Slot170 ?? (AccessorCache.Slot170 = new Accessor(Access360))));
		c.Add(a.Field132.GetId(), new Binding(a.Field132, AccessorCache.Slot033 ?? (AccessorCache.Slot033 = new Accessor(Access131))));
		c.Add(a.Field178.GetId(), new Binding(a.Field178, AccessorCache.Slot129 ?? (AccessorCache.Slot129 = new Accessor(Access271))));
		c.Add(a.Field181.GetId(), new Binding(a.Field181, AccessorCache.Slot020 ?? (AccessorCache.Slot020 = new Accessor(Access035))));
		// The order of these Add calls does not matter for lookups by key. It does matter when an
		// id is duplicated, because it decides which line throws and which cache slots were
		// already filled before the exception.
		c.Add(a.Field222.GetId(), new Binding(a.Field222, AccessorCache.Slot191 ?? (AccessorCache.Slot191 = new Accessor(Access016))));
		c.Add(a.Field176.GetId(), new Binding(a.Field176, AccessorCache.Slot184 ?? (AccessorCache.Slot184 = new Accessor(Access083))));
		c.Add(a.Field210.GetId(), new Binding(a.Field210, AccessorCache.Slot041 ?? (AccessorCache.Slot041 = new Accessor(Access106))));
		c.Add(a.Field208.GetId(), new Binding(a.Field208, AccessorCache.Slot025 ?? (AccessorCache.Slot025 = new Accessor(Access212))));
		c.Add(a.Field082.GetId(), new Binding(a.Field082, AccessorCache.Slot195 ?? (AccessorCache.Slot195 = new Accessor(Access141))));
		c.Add(a.Field155.GetId(), new Binding(a.Field155, AccessorCache.Slot055 ?? (AccessorCache.Slot055 = new Accessor(Access200))));
		c.Add(a.Field084.GetId(), new Binding(a.Field084, AccessorCache.Slot112 ?? (AccessorCache.Slot112 = new Accessor(Access253))));
		c.Add(a.Field050.GetId(), new Binding(a.Field050, AccessorCache.Slot070 ?? (AccessorCache.Slot070 = new Accessor(Access067))));
		c.Add(a.Field199.GetId(), new Binding(a.Field199, AccessorCache.Slot089 ?? (AccessorCache.Slot089 = new Accessor(Access152))));
		c.Add(a.Field211.GetId(), new Binding(a.Field211, AccessorCache.Slot050 ?? (AccessorCache.Slot050 = new Accessor(Access241))));
		c.Add(a.Field040.GetId(), new Binding(a.Field040, AccessorCache.Slot026 ?? (AccessorCache.Slot026 = new Accessor(Access173))));
		c.Add(a.Field108.GetId(), new Binding(a.Field108, AccessorCache.Slot202 ?? (AccessorCache.Slot202 = new Accessor(Access257))));
		c.Add(a.Field046.GetId(), new Binding(a.Field046, AccessorCache.Slot002 ?? (AccessorCache.Slot002 = new Accessor(Access134))));
		c.Add(a.Field157.GetId(), new Binding(a.Field157, AccessorCache.Slot200 ?? (AccessorCache.Slot200 = new Accessor(Access003))));
		c.Add(a.Field102.GetId(), new Binding(a.Field102, AccessorCache.Slot150 ?? (AccessorCache.Slot150 = new Accessor(Access170))));
		// Removing an entry such as this one leaves Slot137 null unless something else fills it,
		// and the id from Field042 is then missing from the table. Any later lookup of that id
		// finds no entry: the indexer would throw KeyNotFoundException and TryGetValue would
		// return false.
		c.Add(a.Field042.GetId(), new Binding(a.Field042, AccessorCache.Slot137 ?? (AccessorCache.Slot137 = new Accessor(Access037))));
		c.Add(a.Field101.GetId(), new Binding(a.Field101, AccessorCache.Slot203 ?? (AccessorCache.Slot203 = new Accessor(Access348))));
		c.Add(a.Field152.GetId(), new Binding(a.Field152, AccessorCache.Slot172 ?? (AccessorCache.Slot172 = new Accessor(Access161))));
		c.Add(a.Field063.GetId(), new Binding(a.Field063, AccessorCache.Slot071 ?? (AccessorCache.Slot071 = new Accessor(Access285))));
		c.Add(a.Field136.GetId(), new Binding(a.Field136, AccessorCache.Slot073 ?? (AccessorCache.Slot073 = new Accessor(Access136))));
		c.Add(a.Field047.GetId(), new Binding(a.Field047, AccessorCache.Slot122 ?? (AccessorCache.Slot122 = new Accessor(Access105))));
		c.Add(a.Field023.GetId(), new Binding(a.Field023, AccessorCache.Slot174 ?? (AccessorCache.Slot174 = new Accessor(Access211))));
		c.Add(a.Field081.GetId(), new Binding(a.Field081, AccessorCache.Slot145 ?? (AccessorCache.Slot145 = new Accessor(Access254))));
		c.Add(a.Field179.GetId(), new Binding(a.Field179, AccessorCache.Slot107 ?? (AccessorCache.Slot107 = new Accessor(Access180))));
		c.Add(a.Field125.GetId(), new Binding(a.Field125, AccessorCache.Slot183 ?? (AccessorCache.Slot183 = new Accessor(Access175))));
		c.Add(a.Field231.GetId(), new Binding(a.Field231, AccessorCache.Slot121 ?? (AccessorCache.Slot121 = new Accessor(Access312))));
		c.Add(a.Field032.GetId(), new Binding(a.Field032, AccessorCache.Slot134 ?? (AccessorCache.Slot134 = new Accessor(Access181))));
		c.Add(a.Field195.GetId(), new Binding(a.Field195, AccessorCache.Slot126 ?? (AccessorCache.Slot126 = new Accessor(Access238))));
		c.Add(a.Field129.GetId(), new Binding(a.Field129, AccessorCache.Slot081 ?? (AccessorCache.Slot081 = new Accessor(Access328))));
		c.Add(a.Field165.GetId(), new Binding(a.Field165, AccessorCache.Slot048 ?? (AccessorCache.Slot048 = new Accessor(Access076))));
		// Here the parenthesized assignment to Slot118 is itself the value that Binding receives.
		// The table and the cache slot therefore end up with one and the same Accessor instance,
		// not two separately constructed ones.
		c.Add(a.Field089.GetId(), new Binding(a.Field089, AccessorCache.Slot118 ?? (AccessorCache.Slot118 = new Accessor(Access148))));
		c.Add(a.Field186.GetId(), new Binding(a.Field186, AccessorCache.Slot058 ?? (AccessorCache.Slot058 = new Accessor(Access213))));
		c.Add(a.Field026.GetId(), new Binding(a.Field026, AccessorCache.Slot027 ?? (AccessorCache.Slot027 = new Accessor(Access279))));
		c.Add(a.Field229.GetId(), new Binding(a.Field229, AccessorCache.Slot065 ?? (AccessorCache.Slot065 = new Accessor(Access224))));
		c.Add(a.Field183.GetId(), new Binding(a.Field183, AccessorCache.Slot197 ?? (AccessorCache.Slot197 = new Accessor(Access097))));
		c.Add(a.Field218.GetId(), new Binding(a.Field218, AccessorCache.Slot021 ?? (AccessorCache.Slot021 = new Accessor(Access153))));
		c.Add(a.Field111.GetId(), new Binding(a.Field111, AccessorCache.Slot190 ?? (AccessorCache.Slot190 = new Accessor(Access094))));
		c.Add(a.Field019.GetId(), new Binding(a.Field019, AccessorCache.Slot040 ?? (AccessorCache.Slot040 = new Accessor(Access012))));
		c.Add(a.Field220.GetId(), new Binding(a.Field220, AccessorCache.Slot158 ?? (AccessorCache.Slot158 = new Accessor(Access101))));
		c.Add(a.Field061.GetId(), new Binding(a.Field061, AccessorCache.Slot019 ?? (AccessorCache.Slot019 = new Accessor(Access073))));
		c.Add(a.Field075.GetId(), new Binding(a.Field075, AccessorCache.Slot151 ?? (AccessorCache.Slot151 = new Accessor(Access215))));
		c.Add(a.Field041.GetId(), new Binding(a.Field041, AccessorCache.Slot087 ?? (AccessorCache.Slot087 = new Accessor(Access210))));
		c.Add(a.Field180.GetId(), new Binding(a.Field180, AccessorCache.Slot116 ?? (AccessorCache.Slot116 = new Accessor(Access192))));
		c.Add(a.Field140.GetId(), new Binding(a.Field140, AccessorCache.Slot142 ?? (AccessorCache.Slot142 = new Accessor(Access062))));
		c.Add(a.Field104.GetId(), new Binding(a.Field104, AccessorCache.Slot157 ?? (AccessorCache.Slot157 = new Accessor(Access232))));
		// If Slot014 were reset to null between builds, the next build would wrap Access100 in a
		// new Accessor. Tables built before and after the reset would then hold different accessor
		// instances for Field192, even though both wrap the same method.
		c.Add(a.Field192.GetId(), new Binding(a.Field192, AccessorCache.Slot014 ?? (AccessorCache.Slot014 = new Accessor(Access100))));
		c.Add(a.Field034.GetId(), new Binding(a.Field034, AccessorCache.Slot056 ?? (AccessorCache.Slot056 = new Accessor(Access176))));
		c.Add(a.Field137.GetId(), new Binding(a.Field137, AccessorCache.Slot091 ?? (AccessorCache.Slot091 = new Accessor(Access185))));
		c.Add(a.Field036.GetId(), new Binding(a.Field036, AccessorCache.Slot148 ?? (AccessorCache.Slot148 = new Accessor(Access340))));
		c.Add(a.Field206.GetId(), new Binding(a.Field206, AccessorCache.Slot010 ?? (AccessorCache.Slot010 = new Accessor(Access055))));
		c.Add(a.Field091.GetId(), new Binding(a.Field091, AccessorCache.Slot114 ?? (AccessorCache.Slot114 = new Accessor(Access065))));
		c.Add(a.Field103.GetId(), new Binding(a.Field103, AccessorCache.Slot139 ?? (AccessorCache.Slot139 = new Accessor(Access147))));
		c.Add(a.Field072.GetId(), new Binding(a.Field072, AccessorCache.Slot097 ?? (AccessorCache.Slot097 = new Accessor(Access331))));
		c.Add(a.Field162.GetId(), new Binding(a.Field162, AccessorCache.Slot029 ?? (AccessorCache.Slot029 = new Accessor(Access290))));
		c.Add(a.Field128.GetId(), new Binding(a.Field128, AccessorCache.Slot052 ?? (AccessorCache.Slot052 = new Accessor(Access070))));
		c.Add(a.Field085.GetId(), new Binding(a.Field085, AccessorCache.Slot039 ?? (AccessorCache.Slot039 = new Accessor(Access295))));
		c.Add(a.Field139.GetId(), new Binding(a.Field139, AccessorCache.Slot003 ?? (AccessorCache.Slot003 = new Accessor(Access092))));
		c.Add(a.Field079.GetId(), new Binding(a.Field079, AccessorCache.Slot140 ?? (AccessorCache.Slot140 = new Accessor(Access305))));
		c.Add(a.Field118.GetId(), new Binding(a.Field118, AccessorCache.Slot104 ?? (AccessorCache.Slot104 = new Accessor(Access179))));
		c.Add(a.Field194.GetId(), new Binding(a.Field194, AccessorCache.Slot109 ?? (AccessorCache.Slot109 = new Accessor(Access337))));
		// The code puts no range check on GetId results. Zero and negative ids are accepted as
		// keys just like positive ones, and the only value the dictionary rejects is an id that
		// repeats.
		c.Add(a.Field167.GetId(), new Binding(a.Field167, AccessorCache.Slot179 ?? (AccessorCache.Slot179 = new Accessor(Access019))));
		c.Add(a.Field197.GetId(), new Binding(a.Field197, AccessorCache.Slot034 ?? (AccessorCache.Slot034 = new Accessor(Access108))));
		c.Add(a.Field123.GetId(), new Binding(a.Field123, AccessorCache.Slot028 ?? (AccessorCache.Slot028 = new Accessor(Access227))));
		c.Add(a.Field227.GetId(), new Binding(a.Field227, AccessorCache.Slot106 ?? (AccessorCache.Slot106 = new Accessor(Access322))));
		c.Add(a.Field030.GetId(), new Binding(a.Field030, AccessorCache.Slot162 ?? (AccessorCache.Slot162 = new Accessor(Access125))));
		c.Add(a.Field048.GetId(), new Binding(a.Field048, AccessorCache.Slot123 ?? (AccessorCache.Slot123 = new Accessor(Access298))));
		c.Add(a.Field051.GetId(), new Binding(a.Field051, AccessorCache.Slot064 ?? (AccessorCache.Slot064 = new Accessor(Access078))));
		c.Add(a.Field055.GetId(), new Binding(a.Field055, AccessorCache.Slot067 ?? (AccessorCache.Slot067 = new Accessor(Access286))));
		c.Add(a.Field143.GetId(), new Binding(a.Field143, AccessorCache.Slot032 ?? (AccessorCache.Slot032 = new Accessor(Access266))));
		c.Add(a.Field146.GetId(), new Binding(a.Field146, AccessorCache.Slot133 ?? (AccessorCache.Slot133 = new Accessor(Access030))));
		c.Add(a.Field191.GetId(), new Binding(a.Field191, AccessorCache.Slot012 ?? (AccessorCache.Slot012 = new Accessor(Access359))));
		c.Add(a.Field119.GetId(), new Binding(a.Field119, AccessorCache.Slot160 ?? (AccessorCache.Slot160 = new Accessor(Access284))));
		c.Add(a.Field164.GetId(), new Binding(a.Field164, AccessorCache.Slot083 ?? (AccessorCache.Slot083 = new Accessor(Access014))));
		c.Add(a.Field138.GetId(), new Binding(a.Field138, AccessorCache.Slot095 ?? (AccessorCache.Slot095 = new Accessor(Access342))));
		c.Add(a.Field068.GetId(), new Binding(a.Field068, AccessorCache.Slot006 ?? (AccessorCache.Slot006 = new Accessor(Access316))));
		// GetId is called exactly once per field in each build, in the order these lines appear.
		// Any work GetId does therefore repeats 205 times on every call to BuildTable, and it
		// repeats even for fields whose accessor slots are already filled.
		c.Add(a.Field223.GetId(), new Binding(a.Field223, AccessorCache.Slot182 ?? (AccessorCache.Slot182 = new Accessor(Access273))));
		c.Add(a.Field022.GetId(), new Binding(a.Field022, AccessorCache.Slot204 ?? (AccessorCache.Slot204 = new Accessor(Access038))));
		c.Add(a.Field212.GetId(), new Binding(a.Field212, AccessorCache.Slot016 ?? (AccessorCache.Slot016 = new Accessor(Access050))));
		c.Add(a.Field226.GetId(), new Binding(a.Field226, AccessorCache.Slot152 ?? (AccessorCache.Slot152 = new Accessor(Access140))));
		c.Add(a.Field188.GetId(), new Binding(a.Field188, AccessorCache.Slot187 ?? (AccessorCache.Slot187 = new Accessor(Access317))));
		c.Add(a.Field168.GetId(), new Binding(a.Field168, AccessorCache.Slot105 ?? (AccessorCache.Slot105 = new Accessor(Access123))));
		c.Add(a.Field035.GetId(), new Binding(a.Field035, AccessorCache.Slot120 ?? (AccessorCache.Slot120 = new Accessor(Access063))));
		c.Add(a.Field029.GetId(), new Binding(a.Field029, AccessorCache.Slot176 ?? (AccessorCache.Slot176 = new Accessor(Access089))));
		c.Add(a.Field234.GetId(), new Binding(a.Field234, AccessorCache.Slot154 ?? (AccessorCache.Slot154 = new Accessor(Access350))));
		c.Add(a.Field161.GetId(), new Binding(a.Field161, AccessorCache.Slot062 ?? (AccessorCache.Slot062 = new Accessor(Access235))));
		c.Add(a.Field122.GetId(), new Binding(a.Field122, AccessorCache.Slot017 ?? (AccessorCache.Slot017 = new Accessor(Access119))));
		c.Add(a.Field232.GetId(), new Binding(a.Field232, AccessorCache.Slot198 ?? (AccessorCache.Slot198 = new Accessor(Access186))));
		c.Add(a.Field174.GetId(), new Binding(a.Field174, AccessorCache.Slot101 ?? (AccessorCache.Slot101 = new Accessor(Access165))));
		c.Add(a.Field088.GetId(), new Binding(a.Field088, AccessorCache.Slot035 ?? (AccessorCache.Slot035 = new Accessor(Access157))));
		c.Add(a.Field092.GetId(), new Binding(a.Field092, AccessorCache.Slot057 ?? (AccessorCache.Slot057 = new Accessor(Access278))));
		// Two builds produce distinct Binding objects for Field016. As long as Slot096 is left
		// alone in between, both Bindings hold the same Accessor reference.
		c.Add(a.Field016.GetId(), new Binding(a.Field016, AccessorCache.Slot096 ?? (AccessorCache.Slot096 = new Accessor(Access302))));
		c.Add(a.Field189.GetId(), new Binding(a.Field189, AccessorCache.Slot103 ?? (AccessorCache.Slot103 = new Accessor(Access187))));
		c.Add(a.Field090.GetId(), new Binding(a.Field090, AccessorCache.Slot173 ?? (AccessorCache.Slot173 = new Accessor(Access036))));
		c.Add(a.Field121.GetId(), new Binding(a.Field121, AccessorCache.Slot132 ?? (AccessorCache.Slot132 = new Accessor(Access151))));
		c.Add(a.Field233.GetId(), new Binding(a.Field233, AccessorCache.Slot004 ?? (AccessorCache.Slot004 = new Accessor(Access330))));
		c.Add(a.Field113.GetId(), new Binding(a.Field113, AccessorCache.Slot153 ?? (AccessorCache.Slot153 = new Accessor(Access319))));
		c.Add(a.Field184.GetId(), new Binding(a.Field184, AccessorCache.Slot167 ?? (AccessorCache.Slot167 = new Accessor(Access333))));
		c.Add(a.Field074.GetId(), new Binding(a.Field074, AccessorCache.Slot084 ?? (AccessorCache.Slot084 = new Accessor(Access332))));
		c.Add(a.Field110.GetId(), new Binding(a.Field110, AccessorCache.Slot100 ?? (AccessorCache.Slot100 = new Accessor(Access226))));
		c.Add(a.Field065.GetId(), new Binding(a.Field065, AccessorCache.Slot086 ?? (AccessorCache.Slot086 = new Accessor(Access183))));
		c.Add(a.Field202.GetId(), new Binding(a.Field202, AccessorCache.Slot143 ?? (AccessorCache.Slot143 = new Accessor(Access156))));
		c.Add(a.Field077.GetId(), new Binding(a.Field077, AccessorCache.Slot022 ?? (AccessorCache.Slot022 = new Accessor(Access046))));
		c.Add(a.Field116.GetId(), new Binding(a.Field116, AccessorCache.Slot102 ?? (AccessorCache.Slot102 = new Accessor(Access277))));
		c.Add(a.Field209.GetId(), new Binding(a.Field209, AccessorCache.Slot030 ?? (AccessorCache.Slot030 = new Accessor(Access041))));
		c.Add(a.Field100.GetId(), new Binding(a.Field100, AccessorCache.Slot161 ?? (AccessorCache.Slot161 = new Accessor(Access178))));
		// To find the entry for a given field, search for its field name and not for a number. For
		// example, Field049 is stored with Slot082 and Access028, so searching for 049 among the
		// slot or access names finds unrelated entries.
		c.Add(a.Field049.GetId(), new Binding(a.Field049, AccessorCache.Slot082 ?? (AccessorCache.Slot082 = new Accessor(Access028))));
		c.Add(a.Field170.GetId(), new Binding(a.Field170, AccessorCache.Slot130 ?? (AccessorCache.Slot130 = new Accessor(Access265))));
		c.Add(a.Field124.GetId(), new Binding(a.Field124, AccessorCache.Slot194 ?? (AccessorCache.Slot194 = new Accessor(Access327))));
		c.Add(a.Field154.GetId(), new Binding(a.Field154, AccessorCache.Slot080 ?? (AccessorCache.Slot080 = new Accessor(Access282))));
		c.Add(a.Field225.GetId(), new Binding(a.Field225, AccessorCache.Slot024 ?? (AccessorCache.Slot024 = new Accessor(Access307))));
		c.Add(a.Field099.GetId(), new Binding(a.Field099, AccessorCache.Slot155 ?? (AccessorCache.Slot155 = new Accessor(Access300))));
		c.Add(a.Field216.GetId(), new Binding(a.Field216, AccessorCache.Slot037 ?? (AccessorCache.Slot037 = new Accessor(Access068))));
		c.Add(a.Field134.GetId(), new Binding(a.Field134, AccessorCache.Slot111 ?? (AccessorCache.Slot111 = new Accessor(Access274))));
		c.Add(a.Field135.GetId(), new Binding(a.Field135, AccessorCache.Slot180 ?? (AccessorCache.Slot180 = new Accessor(Access114))));
		c.Add(a.Field127.GetId(), new Binding(a.Field127, AccessorCache.Slot068 ?? (AccessorCache.Slot068 = new Accessor(Access026))));
		// Like every other entry, this one depends on Field190.GetId() not colliding with any of
		// the ids added before it. A collision here would abort the build after nearly all cache
		// slots had already been filled.
		c.Add(a.Field190.GetId(), new Binding(a.Field190, AccessorCache.Slot149 ?? (AccessorCache.Slot149 = new Accessor(Access029))));
		c.Add(a.Field150.GetId(), new Binding(a.Field150, AccessorCache.Slot168 ?? (AccessorCache.Slot168 = new Accessor(Access172))));
		c.Add(a.Field037.GetId(), new Binding(a.Field037, AccessorCache.Slot136 ?? (AccessorCache.Slot136 = new Accessor(Access263))));
		c.Add(a.Field028.GetId(), new Binding(a.Field028, AccessorCache.Slot159 ?? (AccessorCache.Slot159 = new Accessor(Access015))));
		c.Add(a.Field147.GetId(), new Binding(a.Field147, AccessorCache.Slot110 ?? (AccessorCache.Slot110 = new Accessor(Access259))));
		c.Add(a.Field083.GetId(), new Binding(a.Field083, AccessorCache.Slot059 ?? (AccessorCache.Slot059 = new Accessor(Access149))));
		c.Add(a.Field115.GetId(), new Binding(a.Field115, AccessorCache.Slot007 ?? (AccessorCache.Slot007 = new Accessor(Access174))));
		// Slot001 is filled here, late in the pass, even though its number is the lowest. The slot
		// numbers say nothing about the order in which accessors are created during a first build.
		c.Add(a.Field045.GetId(), new Binding(a.Field045, AccessorCache.Slot001 ?? (AccessorCache.Slot001 = new Accessor(Access024))));
		// This is the final entry, and it brings the table to 205 keys. Adding it successfully
		// means that every GetId result in the pass was distinct and every cache slot named in the
		// method now holds an Accessor.
		c.Add(a.Field160.GetId(), new Binding(a.Field160, AccessorCache.Slot108 ?? (AccessorCache.Slot108 = new Accessor(Access287))));
		// The dictionary is not kept in any static state by this method, so each call returns a
		// new, independent table that the caller owns. Only the accessors persist beyond the call,
		// through their AccessorCache slots.
		return c;
	}
}
