// The ERP server's FilterString: a small SQL WHERE dialect (OR, AND, parentheses, = <> != < > <= >=,
// LIKE with % and _, IN lists), evaluated over one row of a list or look-up.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ErpServer;

public static class Filter
{
    public static Func<JsonObject, bool> Parse(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return _ => true;
        var tokens = Regex.Matches(text, @"\s*('(?:[^']|'')*'|[A-Za-z_][A-Za-z0-9_]*|-?\d+(?:\.\d+)?|<>|!=|<=|>=|[=<>(),])")
            .Select(m => m.Groups[1].Value).ToList();
        if (string.Concat(tokens).Length != Regex.Replace(text, @"\s", "").Length) throw new FormatException("Invalid filter: " + text);
        int at = 0;
        string Peek() => at < tokens.Count ? tokens[at] : null;
        bool Is(string word) => string.Equals(Peek(), word, StringComparison.OrdinalIgnoreCase);
        string Next() => at < tokens.Count ? tokens[at++] : throw new FormatException("Invalid filter: " + text);

        Func<JsonObject, bool> Expr()
        {
            var left = Term();
            while (Is("OR")) { Next(); var l = left; var r = Term(); left = row => l(row) || r(row); }
            return left;
        }
        Func<JsonObject, bool> Term()
        {
            var left = Factor();
            while (Is("AND")) { Next(); var l = left; var r = Factor(); left = row => l(row) && r(row); }
            return left;
        }
        Func<JsonObject, bool> Factor()
        {
            if (Is("(")) { Next(); var inner = Expr(); if (Next() != ")") throw new FormatException("Invalid filter: " + text); return inner; }
            var column = Next();
            if (Is("LIKE"))
            {
                Next();
                var pattern = "^" + Regex.Escape(Literal(Next())).Replace("%", ".*").Replace("_", ".") + "$";
                return row => Value(row, column) is string v && Regex.IsMatch(v, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            if (Is("IN"))
            {
                Next(); Next();
                var list = new List<string>();
                while (true) { list.Add(Literal(Next())); if (Next() == ")") break; }
                return row => Value(row, column) is string v && list.Any(item => Compare(v, item) == 0);
            }
            var op = Next();
            var literal = Literal(Next());
            return row =>
            {
                if (Value(row, column) is not string v) return false;
                int c = Compare(v, literal);
                return op switch { "=" => c == 0, "<>" or "!=" => c != 0, "<" => c < 0, ">" => c > 0, "<=" => c <= 0, ">=" => c >= 0, _ => throw new FormatException("Invalid filter: " + text) };
            };
        }
        var result = Expr();
        if (at != tokens.Count) throw new FormatException("Invalid filter: " + text);
        return result;
    }

    static string Literal(string token) => token.StartsWith('\'') ? token[1..^1].Replace("''", "'") : token;

    static string Value(JsonObject row, string column)
    {
        var node = row.FirstOrDefault(p => string.Equals(p.Key, column, StringComparison.OrdinalIgnoreCase)).Value;
        return node is JsonValue value ? value.ToString() : null;
    }

    static int Compare(string a, string b) =>
        decimal.TryParse(a, out var x) && decimal.TryParse(b, out var y) ? x.CompareTo(y) : string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
}
