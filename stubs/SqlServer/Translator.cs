// Stand-in for Microsoft SQL Server, used because SQL Server cannot be had here.
// This file: rewrites the T-SQL forms that the office code sends and MariaDB lacks (see README.md).
// It works on tokens, so string literals, comments and names are never rewritten by accident.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    static class Translator
    {
        enum K { Ws, Str, Word, Num, Punct }
        sealed class Tok { public K Kind; public string Text; public override string ToString() => Text; }

        // Words that end an operand chain: "a + 'x'" is joined, "END + 'x'" is not treated.
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "ON", "AS", "IS", "IN", "LIKE", "BETWEEN", "CASE", "WHEN",
          "THEN", "ELSE", "END", "SET", "VALUES", "ORDER", "GROUP", "BY", "HAVING", "DISTINCT", "UNION", "INTO", "TOP",
          "EXISTS", "JOIN", "USING", "ALL", "ANY" };

        public static string Translate(string sql)
        {
            try { var toks = Tokenize(sql); return Render(toks, 0, toks.Count); }
            catch (Exception e) { Console.Error.WriteLine("translator: " + e.Message); return sql; } // MariaDB then reports what it dislikes
        }

        static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c)) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; Add(list, K.Ws, s.Substring(start, i - start)); }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; Add(list, K.Ws, " "); }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? s.Length : e + 2; Add(list, K.Ws, " "); }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
                {
                    // T-SQL literal: '' is a quote and a backslash is a plain character. MariaDB needs
                    // the backslash doubled. The N prefix is dropped: the connection is utf8mb4 already.
                    if (c != '\'') i++;
                    var sb = new StringBuilder("'");
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append("''"); i += 2; continue; } i++; break; }
                        sb.Append(s[i] == '\\' ? "\\\\" : s[i].ToString());
                        i++;
                    }
                    Add(list, K.Str, sb.Append('\'').ToString());
                }
                else if (c == '[')
                {
                    int e = s.IndexOf(']', i + 1);
                    while (e >= 0 && e + 1 < s.Length && s[e + 1] == ']') e = s.IndexOf(']', e + 2);
                    if (e < 0) e = s.Length;
                    Add(list, K.Word, "`" + s.Substring(i + 1, e - i - 1).Replace("]]", "]").Replace("`", "``") + "`");
                    i = e + 1;
                }
                else if (c == '`' || c == '"')
                {
                    int e = s.IndexOf(c, i + 1);
                    if (e < 0) e = s.Length;
                    Add(list, K.Word, "`" + s.Substring(i + 1, e - i - 1) + "`");
                    i = e + 1;
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    Add(list, K.Word, s.Substring(start, i - start));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    Add(list, K.Num, s.Substring(start, i - start));
                }
                else
                {
                    i++;
                    if (i < s.Length && "<>!".IndexOf(c) >= 0 && "=>".IndexOf(s[i]) >= 0) i++;
                    Add(list, K.Punct, s.Substring(start, i - start));
                }
            }
            return list;
        }

        static void Add(List<Tok> l, K k, string t) => l.Add(new Tok { Kind = k, Text = t });

        static bool Is(Tok t, string text) => t.Kind != K.Str && string.Equals(t.Text, text, StringComparison.OrdinalIgnoreCase);

        static int NextSolid(List<Tok> t, int i, int end) { while (i < end && t[i].Kind == K.Ws) i++; return i; }

        static int Match(List<Tok> t, int open, int end)
        {
            int depth = 0;
            for (int i = open; i < end; i++)
            {
                if (Is(t[i], "(")) depth++;
                else if (Is(t[i], ")") && --depth == 0) return i;
            }
            return end;
        }

        /// <summary>One rendered piece at the current nesting level.</summary>
        sealed class Item { public string Text; public bool Operand, Literal, Plus, Space; }

        /// <summary>Renders tokens [from, to) - one nesting level; parentheses recurse.</summary>
        static string Render(List<Tok> t, int from, int to)
        {
            var items = new List<Item>();
            string pendingLimit = null;
            var limits = new List<KeyValuePair<int, string>>(); // item index (a ';') -> LIMIT n before it
            for (int i = from; i < to; i++)
            {
                var tok = t[i];
                if (tok.Kind == K.Ws) { items.Add(new Item { Text = tok.Text, Space = true }); continue; }
                if (tok.Kind == K.Str) { items.Add(new Item { Text = tok.Text, Operand = true, Literal = true }); continue; }
                if (Is(tok, ";") && pendingLimit != null) { limits.Add(new KeyValuePair<int, string>(items.Count, pendingLimit)); pendingLimit = null; }
                if (tok.Kind == K.Word)
                {
                    int n = NextSolid(t, i + 1, to);
                    if (n < to && Is(t[n], "(") && !Keywords.Contains(tok.Text))
                    {
                        int close = Match(t, n, to);
                        string ws = string.Concat(t.Skip(i + 1).Take(n - i - 1).Select(x => x.Text));
                        string call = Call(tok.Text, ws, t, n + 1, close);
                        items.Add(new Item { Text = close < to ? call : call.Substring(0, call.Length - 1), Operand = true });
                        i = close;
                        continue;
                    }
                    // Only a number right after TOP becomes LIMIT; TOP (@n), which SQL Server
                    // accepts, stays as TOP (@n), and MariaDB has no TOP. TOP n PERCENT becomes
                    // LIMIT n with the word PERCENT left in place.
                    if (Is(tok, "TOP") && pendingLimit == null)
                    {
                        // SELECT TOP n / TOP (n): becomes LIMIT n at the end of this statement.
                        if (n < to && t[n].Kind == K.Num) { pendingLimit = t[n].Text; i = n; continue; }
                    }
                    if (Is(tok, "DELETE") && n < to && t[n].Kind == K.Word && !Is(t[n], "FROM"))
                    {
                        // SQL Server also takes DELETE alias FROM table JOIN ...; here that form
                        // still gets FROM added after DELETE, giving DELETE FROM alias FROM table.
                        items.Add(new Item { Text = "DELETE FROM" });
                        continue;
                    }
                    // a.b.c names are one operand
                    var sb = new StringBuilder(tok.Text);
                    while (i + 2 < to && Is(t[i + 1], ".") && t[i + 2].Kind == K.Word) { sb.Append('.').Append(t[i + 2].Text); i += 2; }
                    items.Add(new Item { Text = sb.ToString(), Operand = !Keywords.Contains(tok.Text) });
                    continue;
                }
                if (Is(tok, "("))
                {
                    int close = Match(t, i, to);
                    int n = NextSolid(t, i + 1, close);
                    if (pendingLimit == null && items.Count > 0 && Is(t[Prev(t, i, from)], "TOP") && n < close && t[n].Kind == K.Num)
                    { // TOP (n)
                        items.RemoveAt(items.Count - 1 - (items[items.Count - 1].Space ? 1 : 0));
                        pendingLimit = t[n].Text; i = close; continue;
                    }
                    items.Add(new Item { Text = "(" + Render(t, i + 1, close) + (close < to ? ")" : ""), Operand = true });
                    i = close;
                    continue;
                }
                items.Add(new Item { Text = tok.Text, Operand = tok.Kind == K.Num, Plus = tok.Text == "+" });
            }
            JoinConcatenations(items);
            var outp = new StringBuilder();
            for (int k = 0; k < items.Count; k++)
            {
                foreach (var l in limits) if (l.Key == k) outp.Append(" LIMIT ").Append(l.Value);
                if (items[k] != null) outp.Append(items[k].Text);
            }
            if (pendingLimit != null) outp.Append(" LIMIT ").Append(pendingLimit);
            return outp.ToString();
        }

        static int Prev(List<Tok> t, int i, int from) { i--; while (i > from && t[i].Kind == K.Ws) i--; return Math.Max(i, from); }

        /// <summary>x + 'lit' + y: T-SQL joins strings with +, MariaDB needs CONCAT(x, 'lit', y).</summary>
        static void JoinConcatenations(List<Item> items)
        {
            for (int k = 0; k < items.Count; k++)
            {
                if (items[k] == null || !items[k].Operand) continue;
                var chain = new List<int> { k };
                int j = k;
                while (true)
                {
                    int p = NextItem(items, j + 1);
                    if (p < 0 || !items[p].Plus) break;
                    int q = NextItem(items, p + 1);
                    if (q < 0 || !items[q].Operand) break;
                    chain.Add(q); j = q;
                }
                // Only chains that hold at least one string literal become CONCAT. A plus between
                // two string columns stays a plus, which MariaDB reads as numeric addition, while
                // SQL Server joins the two strings.
                if (chain.Count < 2 || !chain.Any(c => items[c].Literal)) { k = j; continue; }
                items[k] = new Item { Text = "CONCAT(" + string.Join(", ", chain.Select(c => items[c].Text)) + ")", Operand = true };
                for (int r = k + 1; r <= j; r++) items[r] = null;
                k = j;
            }
        }

        static int NextItem(List<Item> items, int k)
        {
            while (k < items.Count && items[k] != null && items[k].Space) k++;
            return k < items.Count && items[k] != null ? k : -1;
        }

        /// <summary>Splits the tokens of an argument list at its top-level commas and renders each.</summary>
        static List<string> Args(List<Tok> t, int from, int to)
        {
            var args = new List<string>();
            int depth = 0, start = from;
            for (int i = from; i < to; i++)
            {
                if (Is(t[i], "(")) depth++;
                else if (Is(t[i], ")")) depth--;
                else if (depth == 0 && Is(t[i], ",")) { args.Add(Render(t, start, i).Trim()); start = i + 1; }
            }
            args.Add(Render(t, start, to).Trim());
            return args;
        }

        static readonly Dictionary<string, string> DiffUnits = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["yy"] = "YEAR", ["yyyy"] = "YEAR", ["year"] = "YEAR", ["mm"] = "MONTH", ["m"] = "MONTH", ["month"] = "MONTH",
            ["dd"] = "DAY", ["d"] = "DAY", ["day"] = "DAY", ["hh"] = "HOUR", ["hour"] = "HOUR",
            ["mi"] = "MINUTE", ["n"] = "MINUTE", ["minute"] = "MINUTE", ["ss"] = "SECOND", ["s"] = "SECOND", ["second"] = "SECOND",
        };
        // DATEDIFF counts the boundaries crossed, so both ends are cut down to the unit first.
        static readonly Dictionary<string, string> UnitFloor = new Dictionary<string, string>
        {
            ["YEAR"] = "%Y-01-01", ["MONTH"] = "%Y-%m-01", ["HOUR"] = "%Y-%m-%d %H:00:00",
            ["MINUTE"] = "%Y-%m-%d %H:%i:00", ["SECOND"] = "%Y-%m-%d %H:%i:%s",
        };
        static readonly Dictionary<string, string> Styles = new Dictionary<string, string>
        {
            ["120"] = "%Y-%m-%d %H:%i:%s", ["20"] = "%Y-%m-%d %H:%i:%s", ["121"] = "%Y-%m-%d %H:%i:%s.%f",
            ["23"] = "%Y-%m-%d", ["112"] = "%Y%m%d", ["108"] = "%H:%i:%s",
        };

        /// <summary>Renders a call name(args); the T-SQL-only functions become their MariaDB forms.</summary>
        static string Call(string name, string ws, List<Tok> t, int from, int to)
        {
            string up = name.ToUpperInvariant();
            if (up == "GETDATE") return "NOW()";
            if (up != "DATEDIFF" && up != "CONVERT") return name + ws + "(" + Render(t, from, to) + ")";
            var args = Args(t, from, to);
            // Only the units in DiffUnits are rewritten. Units that SQL Server also accepts, such
            // as week, quarter or millisecond, fall through to the plain call at the end, leaving
            // a three-argument DATEDIFF; MariaDB's DATEDIFF takes only two dates.
            if (up == "DATEDIFF" && args.Count == 3 && DiffUnits.TryGetValue(args[0], out var unit))
            {
                if (unit == "DAY") return $"DATEDIFF({args[2]}, {args[1]})";
                string f = UnitFloor[unit];
                return $"TIMESTAMPDIFF({unit}, DATE_FORMAT({args[1]}, '{f}'), DATE_FORMAT({args[2]}, '{f}'))";
            }
            if (up == "CONVERT" && (args.Count == 2 || args.Count == 3))
            {
                string type = args[0].Replace(" ", "").ToLowerInvariant();
                string baseType = type.Split('(')[0];
                int len = 0;
                if (type.Contains('(')) int.TryParse(type.Split('(', ')')[1], out len);
                switch (baseType)
                {
                    case "varchar": case "nvarchar": case "char": case "nchar":
                        // Only six style codes are mapped. Any other style, such as 101, which SQL
                        // Server writes as mm/dd/yyyy, gives a plain CAST with MariaDB's default
                        // text form.
                        string expr = args.Count == 3 && Styles.TryGetValue(args[2], out var fmt)
                            ? $"DATE_FORMAT({args[1]}, '{fmt}')" : $"CAST({args[1]} AS CHAR)";
                        // A character type given without a length is not cut here. SQL Server's
                        // CONVERT to char or varchar without a length keeps at most 30 characters.
                        return len > 0 ? $"LEFT({expr}, {len})" : expr;
                    case "datetime": case "smalldatetime": case "datetime2": return $"CAST({args[1]} AS DATETIME)";
                    case "date": return $"CAST({args[1]} AS DATE)";
                    case "int": case "bigint": case "smallint": case "tinyint": return $"CAST({args[1]} AS SIGNED)";
                    case "float": case "real": return $"CAST({args[1]} AS DOUBLE)";
                    case "decimal": case "numeric": return $"CAST({args[1]} AS {args[0].ToUpperInvariant()})";
                }
            }
            return name + ws + "(" + Render(t, from, to) + ")";
        }
    }
}
