// Part of the System.Data.OleDb stand-in: rewrites the Jet SQL dialect the program sends into
// SQLite's (DELETE *, @@IDENTITY, #date# literals, Cstr() with +, UPDATE with table aliases, the
// two-table UPDATE). year() and ucase() are SQLite functions registered by OleDbConnection.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
	internal sealed class JetSql
	{
		private static readonly CultureInfo s_enUS = new CultureInfo("en-US");

		private static readonly Regex s_deleteStar = new Regex(@"^\s*delete\s+\*\s+from\b", RegexOptions.IgnoreCase);
		private static readonly Regex s_identity = new Regex(@"@@identity\b", RegexOptions.IgnoreCase);
		private static readonly Regex s_date = new Regex(@"#([^#']+)#");
		private static readonly Regex s_cstr = new Regex(@"\bcstr\s*\(([^()]*)\)", RegexOptions.IgnoreCase);
		// UPDATE t a SET ... / UPDATE t1 a1, t2 a2 SET ... WHERE ...
		private static readonly Regex s_updAlias = new Regex(@"^\s*update\s+(\w+)\s+(?!set\b)(\w+)\s+set\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex s_updTwo = new Regex(@"^\s*update\s+(\w+)\s+(\w+)\s*,\s*(\w+)\s+(\w+)\s+set\s+(.*?)\s+where\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		private JetSql()
		{
		}

		/// <summary>
		/// rewrites one Jet statement for SQLite
		/// </summary>
		public static string ToSqlite(string sql)
		{
			string s = s_deleteStar.Replace(sql, "DELETE FROM");
			s = s_identity.Replace(s, "last_insert_rowid()");
			s = s_date.Replace(s, new MatchEvaluator(dateLiteral));

			if (s_cstr.IsMatch(s))
			{
				// Jet: 'a_' + Cstr(x) verkettet Text
				s = s_cstr.Replace(s, "CAST($1 AS TEXT)");
				s = outsideLiterals(s, "+", "||");
			}

			Match m = s_updTwo.Match(s);
			if (m.Success)
			{
				string t1 = m.Groups[1].Value, a1 = m.Groups[2].Value;
				string sets = m.Groups[5].Value, where = m.Groups[6].Value;
				// links im SET die Spalte ohne Alias, rechts und im WHERE der Tabellenname
				sets = Regex.Replace(sets, @"(^|,)\s*" + a1 + @"\.", "$1 ", RegexOptions.IgnoreCase);
				sets = Regex.Replace(sets, @"\b" + a1 + @"\.", t1 + ".", RegexOptions.IgnoreCase);
				where = Regex.Replace(where, @"\b" + a1 + @"\.", t1 + ".", RegexOptions.IgnoreCase);
				return "UPDATE " + t1 + " SET " + sets + " FROM " + m.Groups[3].Value + " " + m.Groups[4].Value + " WHERE " + where;
			}
			m = s_updAlias.Match(s);
			if (m.Success)
			{
				string rest = Regex.Replace(m.Groups[3].Value, @"\b" + m.Groups[2].Value + @"\.", "", RegexOptions.IgnoreCase);
				return "UPDATE " + m.Groups[1].Value + " SET " + rest;
			}
			return s;
		}

		/// <summary>
		/// #10/1/2004 12:33:20 PM# (en-US, whatever the thread culture) -> '2004-10-01 12:33:20'
		/// </summary>
		private static string dateLiteral(Match m)
		{
			DateTime d;
			string text = m.Groups[1].Value.Replace('\u202F', ' ').Replace('\u00A0', ' ');
			if (DateTime.TryParse(text, s_enUS, DateTimeStyles.AllowWhiteSpaces, out d))
			{
				return "'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
			}
			return m.Value;
		}

		/// <summary>
		/// replaces a token outside of '...' literals
		/// </summary>
		private static string outsideLiterals(string s, string from, string to)
		{
			StringBuilder sb = new StringBuilder();
			bool inLiteral = false;
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\'')
				{
					inLiteral = !inLiteral;
				}
				if (!inLiteral && String.CompareOrdinal(s, i, from, 0, from.Length) == 0)
				{
					sb.Append(to);
					i += from.Length - 1;
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}
	}
}
