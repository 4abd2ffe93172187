/*
 * Translates a transfer syntax identifier string into a display name through a fixed, read-only
 * table built once when the class is first used. The single public method checks the table for the
 * key and either returns the mapped name or a fixed fallback text, so callers always get a string
 * back for any non-null input.
 */
namespace devDept.Eyeshot.Triangulation.Dicom
{
	/// <summary>Maps DICOM Transfer Syntax UIDs to human-readable names.</summary>
	public static class TransferSyntaxDictionary
	{
		/// <summary>
		/// Keys and values are both fetched through StringTable.stv when the static initializer
		/// runs, so the table's content depends entirely on that lookup. The collection initializer
		/// calls Add for each pair, so if two keys came back equal the type initializer would throw
		/// and the class would be unusable. The field is never modified after construction.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private static readonly System.Collections.Generic.Dictionary<string, string> transferSyntaxNames = new System.Collections.Generic.Dictionary<string, string>
		{
			{
				StringTable.stv(463534902),
				StringTable.stv(463934390)
			},
			{
				StringTable.stv(463534812),
				StringTable.stv(463934457)
			},
			{
				StringTable.stv(463934425),
				StringTable.stv(463934518)
			},
			{
				StringTable.stv(463534771),
				StringTable.stv(463934495)
			},
			{
				StringTable.stv(463934588),
				StringTable.stv(463934553)
			},
			{
				StringTable.stv(463934713),
				StringTable.stv(463934678)
			},
			{
				StringTable.stv(463934796),
				StringTable.stv(463934889)
			},
			{
				StringTable.stv(463934861),
				StringTable.stv(463934954)
			},
			{
				StringTable.stv(463935018),
				StringTable.stv(463934983)
			},
			{
				StringTable.stv(463935047),
				StringTable.stv(463935140)
			},
			{
				StringTable.stv(463935204),
				StringTable.stv(463935169)
			},
			{
				StringTable.stv(463935233),
				StringTable.stv(463935262)
			},
			{
				StringTable.stv(463935313),
				StringTable.stv(463935406)
			},
			{
				StringTable.stv(463935457),
				StringTable.stv(463935486)
			},
			{
				StringTable.stv(463931442),
				StringTable.stv(463931407)
			},
			{
				StringTable.stv(463931459),
				StringTable.stv(463931552)
			},
			{
				StringTable.stv(463931550),
				StringTable.stv(463931643)
			},
			{
				StringTable.stv(463931705),
				StringTable.stv(463931670)
			},
			{
				StringTable.stv(463931730),
				StringTable.stv(463931823)
			},
			{
				StringTable.stv(463931883),
				StringTable.stv(463931848)
			},
			{
				StringTable.stv(463931959),
				StringTable.stv(463931924)
			},
			{
				StringTable.stv(463931971),
				StringTable.stv(463932064)
			},
			{
				StringTable.stv(463932220),
				StringTable.stv(463932185)
			},
			{
				StringTable.stv(463932226),
				StringTable.stv(463932255)
			},
			{
				StringTable.stv(463932309),
				StringTable.stv(463932402)
			},
			{
				StringTable.stv(463932452),
				StringTable.stv(463932417)
			},
			{
				StringTable.stv(463932515),
				StringTable.stv(463932480)
			},
			{
				StringTable.stv(463932553),
				StringTable.stv(463932646)
			},
			{
				StringTable.stv(463932639),
				StringTable.stv(463932732)
			},
			{
				StringTable.stv(463932690),
				StringTable.stv(463932783)
			},
			{
				StringTable.stv(463932749),
				StringTable.stv(463932843)
			},
			{
				StringTable.stv(463932817),
				StringTable.stv(463932907)
			},
			{
				StringTable.stv(463932926),
				StringTable.stv(463932890)
			}
		};

		/// <summary>Returns the human-readable name for a Transfer Syntax UID, or a fallback text if not found.</summary>
		public static string GetTransferSyntaxName(string transferSyntaxUid)
		{
			// The dictionary uses the default string comparer, so matching is exact and
			// case-sensitive: any extra whitespace or trailing padding in the identifier makes it
			// miss and fall through to the fallback. A null argument makes ContainsKey throw
			// ArgumentNullException rather than reaching the fallback.
			if (!transferSyntaxNames.ContainsKey(transferSyntaxUid))
			{
				// Unknown identifiers get this fixed text instead of null.
				return StringTable.stv(463649004);
			}
			// The key was just confirmed present, so the indexer cannot throw KeyNotFoundException
			// here.
			return transferSyntaxNames[transferSyntaxUid];
		}
	}
}
