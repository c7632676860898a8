// Part of the SQL Server stand-in: turns the T-SQL that the site sends into SQLite's dialect.
using System.Text.RegularExpressions;

static class TSql
{
	static readonly RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Multiline;
	static readonly Regex Top = new Regex(@"\b(select\s+(?:distinct\s+)?)top\s+\(?(\d+)\)?\s+", Options);

	public static string Translate(string sql)
	{
		sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)\s+(not\s+null\s+)?primary\s+key", "INTEGER PRIMARY KEY AUTOINCREMENT", Options);
		// A computed column: name AS (expression).
		sql = Regex.Replace(sql, @"(?<=[,(]\s*)(\w+|\[\w+\])\s+as\s*\(", "$1 GENERATED ALWAYS AS (", Options);
		sql = Regex.Replace(sql, @"\bgetdate\s*\(\s*\)", "(datetime('now','localtime'))", Options);
		sql = Regex.Replace(sql, @"(?<![\w'])N'", "'", Options);
		sql = Regex.Replace(sql, @"\bdelete\s+(?!from\b)(?=[\w\[])", "delete from ", Options);
		// + between strings joins them.
		sql = Regex.Replace(sql, @"'\s*\+", "' ||", Options);
		sql = Regex.Replace(sql, @"\+\s*'", "|| '", Options);
		// TOP n becomes LIMIT n at the end of its own SELECT (the closing bracket of a subquery).
		for (Match m = Top.Match(sql); m.Success; m = Top.Match(sql))
		{
			sql = sql.Remove(m.Index, m.Length).Insert(m.Index, m.Groups[1].Value);
			int depth = 0, i = m.Index;
			for (; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'') i = sql.IndexOf('\'', i + 1) is int close && close >= 0 ? close : sql.Length;
				else if (c == '(') depth++;
				else if (c == ')' && depth-- == 0) break;
				else if (c == ';' && depth == 0) break;
			}
			sql = sql.Insert(Math.Min(i, sql.Length), " LIMIT " + m.Groups[2].Value);
		}
		return sql;
	}
}
