/*
 * Holds a packed header made of an eight-char signature, two counts, three offsets and a size, and
 * prints it as labeled lines. WriteTo starts every line with Indent's run of spaces and takes each
 * label from StringTable. The signature is written on the same line as its label, and each numeric
 * field follows its own label.
 */
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal sealed class HeaderDump
{
    public char[] Signature = new char[8];
    public uint FirstCount;
    public uint SecondCount;
    public ulong FirstOffset;
    public ulong SecondOffset;
    public ulong ThirdOffset;
    public ulong Size;

    public void WriteTo(int indent, TextWriter writer)
    {
        writer.Write(Indent(indent) + StringTable.ubd(-570068149));
        writer.WriteLine(new string(Signature));
        writer.WriteLine($"{Indent(indent)}{StringTable.ubd(-570068050)}{FirstCount}");
        writer.WriteLine($"{Indent(indent)}{StringTable.ubd(-570068047)}{SecondCount}");
        writer.WriteLine($"{Indent(indent)}{StringTable.ubd(-570068076)}{FirstOffset}");
        writer.WriteLine($"{Indent(indent)}{StringTable.ubd(-570067969)}{SecondOffset}");
        writer.WriteLine($"{Indent(indent)}{StringTable.ubd(-570068030)}{ThirdOffset}");
        writer.WriteLine($"{Indent(indent)}{StringTable.ubd(-570068955)}{Size}");
    }

    public static string Indent(int count)
    {
        // A zero count gives an empty prefix, and a negative count makes the string constructor
        // throw ArgumentOutOfRangeException.
        return new string(' ', count);
    }
}
