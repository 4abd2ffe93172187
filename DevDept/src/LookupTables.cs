internal sealed partial class LookupTables
{
    /// <summary>
    /// Private static array with no initializer, so it holds null until something assigns it.
    /// Indexing it or reading its Length before then throws a NullReferenceException.
    /// </summary>
    private static string[] PrivateNameList;
    /// <summary>
    /// SlotSet01 through SlotSet24 are public static fields that every caller in the process
    /// shares. Each starts as null. The fields are writable and not readonly, so any code can swap
    /// in a whole new array or overwrite single elements, and every other reader sees the change at
    /// once.
    /// </summary>
    public static Slot[] SlotSet01;
    public static Slot[] SlotSet02;
    public static Slot[] SlotSet03;
    public static Slot[] SlotSet04;
    public static Slot[] SlotSet05;
    public static Slot[] SlotSet06;
    public static Slot[] SlotSet07;
    public static Slot[] SlotSet08;
    public static Slot[] SlotSet09;
    public static Slot[] SlotSet10;
    public static Slot[] SlotSet11;
    public static Slot[] SlotSet12;
    public static Slot[] SlotSet13;
    public static Slot[] SlotSet14;
    public static Slot[] SlotSet15;
    public static Slot[] SlotSet16;
    public static Slot[] SlotSet17;
    public static Slot[] SlotSet18;
    public static Slot[] SlotSet19;
    public static Slot[] SlotSet20;
    public static Slot[] SlotSet21;
    public static Slot[] SlotSet22;
    public static Slot[] SlotSet23;
    public static Slot[] SlotSet24;
    /// <summary>
    /// InnerSlotSet01 through InnerSlotSet16 follow the same null-until-assigned rule as the public
    /// arrays. Being private, they can only be read or replaced from inside LookupTables.
    /// </summary>
    private static Slot[] InnerSlotSet01;
    private static Slot[] InnerSlotSet02;
    private static Slot[] InnerSlotSet03;
    private static Slot[] InnerSlotSet04;
    private static Slot[] InnerSlotSet05;
    private static Slot[] InnerSlotSet06;
    private static Slot[] InnerSlotSet07;
    private static Slot[] InnerSlotSet08;
    private static Slot[] InnerSlotSet09;
    private static Slot[] InnerSlotSet10;
    private static Slot[] InnerSlotSet11;
    private static Slot[] InnerSlotSet12;
    private static Slot[] InnerSlotSet13;
    private static Slot[] InnerSlotSet14;
    private static Slot[] InnerSlotSet15;
    private static Slot[] InnerSlotSet16;
    /// <summary>
    /// SlotSet25 through SlotSet81 continue the public numbering after the private block. Mixing
    /// public and private declarations has no effect on behaviour, because none of these fields has
    /// an initializer. The order they are written in therefore sets no initialization sequence.
    /// </summary>
    public static Slot[] SlotSet25;
    public static Slot[] SlotSet26;
    public static Slot[] SlotSet27;
    public static Slot[] SlotSet28;
    public static Slot[] SlotSet29;
    public static Slot[] SlotSet30;
    public static Slot[] SlotSet31;
    public static Slot[] SlotSet32;
    public static Slot[] SlotSet33;
    public static Slot[] SlotSet34;
    public static Slot[] SlotSet35;
    public static Slot[] SlotSet36;
    public static Slot[] SlotSet37;
    public static Slot[] SlotSet38;
    public static Slot[] SlotSet39;
    public static Slot[] SlotSet40;
    public static Slot[] SlotSet41;
    public static Slot[] SlotSet42;
    public static Slot[] SlotSet43;
    public static Slot[] SlotSet44;
    public static Slot[] SlotSet45;
    public static Slot[] SlotSet46;
    public static Slot[] SlotSet47;
    public static Slot[] SlotSet48;
    public static Slot[] SlotSet49;
    public static Slot[] SlotSet50;
    public static Slot[] SlotSet51;
    public static Slot[] SlotSet52;
    public static Slot[] SlotSet53;
    public static Slot[] SlotSet54;
    public static Slot[] SlotSet55;
    public static Slot[] SlotSet56;
    public static Slot[] SlotSet57;
    public static Slot[] SlotSet58;
    public static Slot[] SlotSet59;
    public static Slot[] SlotSet60;
    public static Slot[] SlotSet61;
    public static Slot[] SlotSet62;
    public static Slot[] SlotSet63;
    public static Slot[] SlotSet64;
    public static Slot[] SlotSet65;
    public static Slot[] SlotSet66;
    public static Slot[] SlotSet67;
    public static Slot[] SlotSet68;
    public static Slot[] SlotSet69;
    public static Slot[] SlotSet70;
    public static Slot[] SlotSet71;
    public static Slot[] SlotSet72;
    public static Slot[] SlotSet73;
    public static Slot[] SlotSet74;
    public static Slot[] SlotSet75;
    public static Slot[] SlotSet76;
    public static Slot[] SlotSet77;
    public static Slot[] SlotSet78;
    public static Slot[] SlotSet79;
    public static Slot[] SlotSet80;
    public static Slot[] SlotSet81;
    /// <summary>
    /// InnerSlotSet17 through InnerSlotSet41 are further private arrays that start as null. Their
    /// numbering carries on from InnerSlotSet16.
    /// </summary>
    private static Slot[] InnerSlotSet17;
    private static Slot[] InnerSlotSet18;
    private static Slot[] InnerSlotSet19;
    private static Slot[] InnerSlotSet20;
    private static Slot[] InnerSlotSet21;
    private static Slot[] InnerSlotSet22;
    private static Slot[] InnerSlotSet23;
    private static Slot[] InnerSlotSet24;
    private static Slot[] InnerSlotSet25;
    private static Slot[] InnerSlotSet26;
    private static Slot[] InnerSlotSet27;
    private static Slot[] InnerSlotSet28;
    private static Slot[] InnerSlotSet29;
    private static Slot[] InnerSlotSet30;
    private static Slot[] InnerSlotSet31;
    private static Slot[] InnerSlotSet32;
    private static Slot[] InnerSlotSet33;
    private static Slot[] InnerSlotSet34;
    private static Slot[] InnerSlotSet35;
    private static Slot[] InnerSlotSet36;
    private static Slot[] InnerSlotSet37;
    private static Slot[] InnerSlotSet38;
    private static Slot[] InnerSlotSet39;
    private static Slot[] InnerSlotSet40;
    private static Slot[] InnerSlotSet41;
    /// <summary>
    /// ChunkSet01, FrameSet01 and BlockSet01 each hold a different element type, unlike the Slot
    /// arrays above. Each one is public, mutable and null by default, like the Slot arrays.
    /// </summary>
    public static Chunk[] ChunkSet01;
    public static Frame[] FrameSet01;
    public static Block[] BlockSet01;
    /// <summary>
    /// FirstCount and SecondCount default to 0. Their declarations do not tie them to the length of
    /// any array here, so a maintainer should not assume they match one without checking where they
    /// are assigned.
    /// </summary>
    public static int FirstCount;
    public static int SecondCount;
    /// <summary>
    /// PublicNameList is a separate field from PrivateNameList, and neither one is derived from the
    /// other. It starts as null and, being public, can be reassigned by any caller.
    /// </summary>
    public static string[] PublicNameList;
}
