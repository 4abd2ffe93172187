/*
 * Holds a document's state as public mutable fields: unsigned counters, two characters, arrays of
 * Segment, Block and Record values, Block references in Root and Parent, and an inline table of 81
 * typed sections in Header. There are no constructors or methods, so every reference field starts
 * null, each uint starts at 0 and both chars start at '\0' until a caller assigns them. The
 * section table is a nested struct held by value. One of its slots is a RasterHandle, which can
 * point back to a DocumentState through its anchor. The System.Diagnostics import is there for the
 * DebuggerBrowsable attributes on the sections.
 */
using System.Diagnostics;

/// <summary>
/// Sealed, so no subclass can add state. Because this is a class, instances are shared by
/// reference, which is what lets the RasterHandle struct store one in a field without forming a
/// struct layout cycle.
/// </summary>
internal sealed class DocumentState {
	public uint Version;
	/// <summary>
	/// Held by value: copying Header into a local copies the whole table, and assigning a section
	/// on that copy leaves this object's Header unchanged. Write through state.Header.SectionNN in
	/// place instead.
	/// </summary>
	public DocumentState.SectionTable Header;
	public BindFlags Trailer;
	/// <summary>
	/// Unsigned, so it cannot go negative; nothing in this class checks it against the lengths of
	/// Segments, Children or Entries.
	/// </summary>
	public uint Length;
	/// <summary>
	/// Null until assigned; no code in this class allocates it or sizes it.
	/// </summary>
	public Segment[] Segments;
	/// <summary>
	/// Root, Children and Parent all start null, and nothing in this class keeps them consistent
	/// with one another, so a caller that relinks blocks has to update each field itself.
	/// </summary>
	public Block Root;
	public uint Depth;
	public Block[] Children;
	public Block Parent;
	/// <summary>
	/// Separator and Terminator both default to '\0' when never assigned, so compare against them
	/// only after they have been set.
	/// </summary>
	public char Separator;
	public char Terminator;
	/// <summary>
	/// Null until assigned, like the other arrays here.
	/// </summary>
	public Record[] Entries;

	/// <summary>
	/// Nested struct of 81 fields, Section01 through Section81, each with its own type and no
	/// methods. Every by-value assignment or pass copies all 81 fields at once.
	/// </summary>
	public struct SectionTable {
		/// <summary>
		/// DebuggerBrowsableState.Never hides this field from debugger variable windows when the
		/// table is expanded. The value is still there and can be read by naming it directly in a
		/// watch expression. The same holds for every section below.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public InterfaceRecord Section01;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ConstantRecord Section02;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public StructRecord Section03;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public GenericRecord Section04;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData05 Section05;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IndexerRecord Section06;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public EventRecord Section07;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public NamespaceRecord Section08;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData09 Section09;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData10 Section10;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public MethodRecord Section11;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData12 Section12;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ParameterRecord Section13;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ModuleRecord Section14;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData15 Section15;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData16 Section16;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public EnumRecord Section17;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData18 Section18;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public OperatorRecord Section19;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ResourceRecord Section20;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData21 Section21;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData22 Section22;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData23 Section23;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData24 Section24;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData25 Section25;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData26 Section26;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData27 Section27;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData28 Section28;
		/// <summary>
		/// The only slot typed as RasterHandle, a struct whose anchor can hold a DocumentState, so
		/// a table can lead back to its owning state or to another one.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public RasterHandle Section29;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData30 Section30;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData31 Section31;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData32 Section32;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData33 Section33;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData34 Section34;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData35 Section35;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData36 Section36;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData37 Section37;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData38 Section38;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData39 Section39;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData40 Section40;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData41 Section41;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData42 Section42;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData43 Section43;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData44 Section44;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData45 Section45;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData46 Section46;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData47 Section47;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData48 Section48;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData49 Section49;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData50 Section50;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData51 Section51;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData52 Section52;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData53 Section53;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ArrayRecord Section54;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData55 Section55;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public PointerRecord Section56;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData57 Section57;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData58 Section58;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TokenRecord Section59;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ValueRecord Section60;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public LocalRecord Section61;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData62 Section62;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData63 Section63;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttributeRecord Section64;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData65 Section65;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData66 Section66;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData67 Section67;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData68 Section68;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData69 Section69;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData70 Section70;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData71 Section71;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData72 Section72;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData73 Section73;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData74 Section74;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData75 Section75;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData76 Section76;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData77 Section77;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData78 Section78;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData79 Section79;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData80 Section80;
		/// <summary>
		/// Section81 is the last slot. The table is a fixed set of named fields, not an array, so
		/// adding a section means adding a field and its attribute here.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public SectionData81 Section81;
	}
}
