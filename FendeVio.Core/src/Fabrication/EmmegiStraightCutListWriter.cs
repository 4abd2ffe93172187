/*
 * Turns cut-list items into USTD punch-list text. Build drops excluded, null, zero-quantity and
 * zero-length cuts and resolves each remaining cut's series, profile code and colour. It sorts the
 * rows so each series/part/colour group is contiguous, then writes one C job record. An S record
 * is written each time the group key changes, and each row gets one P record. Write runs Build and
 * saves the text to disk. EmmegiUstd supplies the field cleaning, truncation, number formatting
 * and the PieceIds tracker, which keeps piece IDs unique across the whole file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using FendeVio.Core.Processing;

namespace FendeVio.Core.Fabrication;

/// <summary>
/// Writes the straight-extrusion portion of FendeVio's accepted cut list in
/// Emmegi's USTD 4.2.1 punch-list format.
///
/// Ordinary cuts are written only as P records, with one S record per
/// series/profile/colour key.
/// </summary>
public static class EmmegiStraightCutListWriter
{
    public sealed class Options
    {
        public string? ProjectName { get; init; }
        public string? Description { get; init; }

        // FendeVio's cut list and DXF are measured in drawing units: inches in this
        // pipeline. USTD wants millimeters. The DXF/release path gives callers an
        // explicit boundary to opt into conversion without disturbing their canonical
        // cut-list/DXF measurements.
        public bool LengthsAreMillimetres { get; init; }
        /// <summary>
        /// Called once per kept cut. A null callback, a null result, or a value with
        /// file-name-invalid characters all become DefaultSeries.
        /// </summary>
        public Func<CutListItem, string?>? SeriesOf { get; init; }
    }

    public sealed class Result
    {
        public int PiecesWritten { get; init; }
        public IReadOnlyList<CutListItem> MiteredCuts { get; init; } = Array.Empty<CutListItem>();
    }

    /// <summary>Builds the cut list and writes it to <paramref name="filePath"/>.</summary>
    public static Result Write(
        string filePath,
        IEnumerable<CutListItem> cuts,
        Options options)
    {
        // The text is built before any file-system access, so an exception in Build leaves no
        // directory or file behind.
        var content = Build(cuts, options, out var result);
        var directory = Path.GetDirectoryName(filePath);
        // A bare file name has no directory part and is written relative to the current directory.
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        File.WriteAllText(filePath, content, EmmegiUstd.FileEncoding);
        return result;
    }

    public static string Build(
        IEnumerable<CutListItem> cuts,
        Options options,
        out Result result)
    {
        ArgumentNullException.ThrowIfNull(cuts);
        ArgumentNullException.ThrowIfNull(options);

        // Scale applied to every P length. For example, a 36-inch cut becomes 36 × 25.4 = 914.4 mm
        // when LengthsAreMillimetres is false.
        var lengthScale = options.LengthsAreMillimetres ? 1d : EmmegiUstd.MillimetresPerInch;
        // The first three sort keys are the same fields as the profile key built in the loop, so
        // equal keys end up adjacent and each group gets exactly one S record. Within a group the
        // order is elevation code (case-insensitive), then longest length first, then label.
        var rows = cuts
            .Where(cut => cut is not null && !cut.IsExcluded
                && cut.Quantity > 0 && cut.Length > 0)
            .Select(cut => new Row(
                cut,
                EmmegiUstd.ResolveSeries(options.SeriesOf?.Invoke(cut)),
                EmmegiUstd.ProfileCode(cut.PartNumber),
                EmmegiUstd.Color(cut.Finish?.Name)))
            .OrderBy(row => row.Series, StringComparer.Ordinal)
            .ThenBy(row => row.Cut.PartNumber, StringComparer.Ordinal)
            .ThenBy(row => row.Color, StringComparer.Ordinal)
            .ThenBy(row => row.Cut.Elevation?.Code ?? string.Empty, StringComparer.OrdinalIgnoreCase)
            .ThenByDescending(row => row.Cut.Length)
            .ThenBy(row => LabelOf(row.Cut), StringComparer.OrdinalIgnoreCase)
            .ToList();

        var builder = new StringBuilder();
        EmmegiUstd.AppendJob(builder,
            options.ProjectName,
            options.Description);

        // Null never equals a joined key, so the first row always emits an S record.
        string? currentProfileKey = null;
        // One tracker for the whole file: a label repeated in a different profile still gets a
        // suffixed ID.
        var pieceIds = new EmmegiUstd.PieceIds();
        var miteredCuts = new List<CutListItem>();
        foreach (var row in rows)
        {
            var profileKey = string.Join("|", row.Series, row.Cut.PartNumber, row.Color);
            if (!string.Equals(currentProfileKey, profileKey, StringComparison.Ordinal))
            {
                currentProfileKey = profileKey;
                // The profile description is the assembly type name, cut to DescriptionLimit.
                // Height and width are left as empty fields.
                EmmegiUstd.AppendProfile(builder,
                    row.Series, row.ProfileCode, row.Color,
                    row.Cut.AssemblyType.ToString());
            }

            EmmegiUstd.AppendSquarePiece(builder,
                pieceIds.Next(LabelOf(row.Cut), row.ProfileCode),
                row.Cut.Quantity,
                row.Cut.Length * lengthScale);

            // A raked cut is still written as a square piece with its measured length
            // and is also reported in the result's mitred cuts.
            if (row.Cut.IsRaked)
            {
                miteredCuts.Add(row.Cut);
            }
        }

        // PiecesWritten counts P records, not physical pieces: a row with quantity 4 counts as 1.
        result = new Result
        {
            PiecesWritten = rows.Count,
            MiteredCuts = miteredCuts
        };
        return builder.ToString();
    }

    private static string LabelOf(CutListItem cut)
        => cut.ShowLabel ?? cut.Label ?? string.Empty;

    private sealed record Row(CutListItem Cut, string Series, string ProfileCode, string Color);
}

/// <summary>Low-level text formatting for Emmegi's USTD files.</summary>
public static class EmmegiUstd
{
    public const double MillimetresPerInch = 25.4d;
    public const string DefaultSeries = "WBP";
    public const string SquareCutAngle = "90.0";
    public const int JobNameLimit = 20;
    public const int SeriesLimit = 8;
    public const int ProfileCodeLimit = 14;
    public const int ColorLimit = 14;
    public const int DescriptionLimit = 20;
    public const int PieceIdLimit = 16;
    /// <summary>
    /// Records end in CRLF regardless of the host platform's newline.
    /// </summary>
    private const string LineEnd = "\r\n";

    public static Encoding FileEncoding
    {
        // UTF-8 without a byte-order mark, so the file starts directly with the C record.
        get;
    } = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);

    /// <summary>
    /// Returns the series field, or <see cref="DefaultSeries"/> when it is empty or
    /// contains characters that are not valid in a file name.
    /// </summary>
    public static string ResolveSeries(string? series)
    {
        // Truncation to SeriesLimit happens before the character check, so only the first eight
        // characters are tested.
        var value = Field(series, SeriesLimit);
        return value.Length == 0 || value.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
            ? DefaultSeries
            : value;
    }

    public static string ProfileCode(string? partNumber)
        => Field(partNumber, ProfileCodeLimit);

    public static string Color(string? finish)
        => Field(finish, ColorLimit);

    public static void AppendJob(StringBuilder builder,
        string? projectName, string? description)
        => builder
            .Append("C;")
            .Append(Field(string.IsNullOrWhiteSpace(projectName) ? "FendeVio" : projectName,
                JobNameLimit))
            .Append(';')
            .Append(Field(description, DescriptionLimit))
            .Append(';')
            .Append(LineEnd);

    public static void AppendProfile(StringBuilder builder,
        string series, string profileCode, string color, string description,
        double? heightMillimetres = null, double? widthMillimetres = null)
        => builder
            .Append("S;").Append(series).Append(';')
            .Append(profileCode).Append(';').Append(color).Append(';')
            .Append(Field(description, DescriptionLimit)).Append(';')
            .Append(heightMillimetres.HasValue
                ? Length(heightMillimetres.Value)
                : string.Empty).Append(';')
            .Append(widthMillimetres.HasValue
                ? Length(widthMillimetres.Value)
                : string.Empty)
            .Append(LineEnd);

    public static void AppendSquarePiece(
        StringBuilder builder,
        string pieceId, int quantity, double lengthMillimetres)
        => builder
            .Append("P;")
            .Append(pieceId).Append(';')
            .Append((quantity > 0 ? quantity : 1).ToString(CultureInfo.InvariantCulture)).Append(';')
            .Append(Length(lengthMillimetres)).Append(';')
            .Append(SquareCutAngle).Append(';')
            .Append(SquareCutAngle)
            .Append(LineEnd);

    public static void AppendLine(StringBuilder builder, string line)
        => builder.Append(line).Append(LineEnd);

    /// <summary>
    /// Rounds to three decimals with halves away from zero and drops trailing zeros. For example,
    /// 45.12345 becomes "45.123" and 90 becomes "90".
    /// </summary>
    public static string Angle(double degrees)
        => Math.Round(degrees, 3, MidpointRounding.AwayFromZero)
            .ToString("0.###", CultureInfo.InvariantCulture);

    /// <summary>
    /// Always one decimal with halves away from zero. For example, 12.25 becomes "12.3" and 914
    /// becomes "914.0".
    /// </summary>
    public static string Length(double millimetres)
        => Math.Round(millimetres, 1, MidpointRounding.AwayFromZero)
            .ToString("0.0", CultureInfo.InvariantCulture);

    public static string Field(string? value, int maxLength)
    {
        // Null, empty and whitespace-only values all become an empty field rather than a run of
        // spaces.
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        // The USTD field delimiter is the semicolon and its record delimiter is
        // CRLF. Remove both rather than allowing one user description to corrupt
        // every following profile or piece.
        var safe = value.Replace(';', ' ').Replace('\r', ' ').Replace('\n', ' ').Trim();
        // For example, "A;B\r\nC" with limit 4 becomes "A B  C" after replacement, then is cut to
        // "A B ".
        return safe.Length <= maxLength ? safe : safe[..maxLength];
    }

    public sealed class PieceIds
    {
        /// <summary>
        /// Ordinal comparison, so "m1" and "M1" count as different IDs.
        /// </summary>
        private readonly HashSet<string> _used = new(StringComparer.Ordinal);

        public string Next(string label, string profileCode)
        {
            // The ID falls back from the cleaned label to the cleaned profile code, then to "P".
            var baseId = Field(label, PieceIdLimit);
            if (baseId.Length == 0)
            {
                baseId = Field(profileCode, PieceIdLimit);
            }

            if (baseId.Length == 0)
            {
                baseId = "P";
            }

            if (_used.Add(baseId))
            {
                return baseId;
            }

            // Suffixes start at 2. For example, three pieces labelled M1 get "M1", "M1-2" and
            // "M1-3". If a label "M1-2" arrives after those, it becomes "M1-2-2".
            for (var suffix = 2; ; suffix++)
            {
                var candidate = baseId + "-" + suffix.ToString(CultureInfo.InvariantCulture);
                if (_used.Add(candidate))
                {
                    return candidate;
                }
            }
        }
    }
}
