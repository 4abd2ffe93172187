/*
 * Converts strings to and from a length-prefixed text form and reads integer index fields. When
 * the text holds the table's marker, only the part before the first ';' is kept, and any trailing
 * dots are ignored.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Entities.Toolpath;
using devDept.Eyeshot.Translators;
using devDept.Geometry;

internal sealed class StringCodec
{
    public StringCodec()
    {
    }

    public static string Encode(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        return text.Length.ToString() + StringTable.ubd(-570298751) + text;
    }

    public static int ParseIndex(string text)
    {
        text = text.TrimEnd('.');
        if (text.Contains(StringTable.ubd(-570329140)))
        {
            text = text.Split(';', StringSplitOptions.None)[0];
        }
        return int.Parse(text);
    }

    public static string StripPrefix(string text)
    {
        // When the text has no 'H', IndexOf returns -1 and Substring(0) gives back the whole text.
        int marker = text.IndexOf('H');
        return text.Substring(marker + 1);
    }
}
