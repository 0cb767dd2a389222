// Stand-in for SQL Server (SQLite underneath): turns the project's own T-SQL into SQLite SQL when
// a command runs.
//   exec schema.prName @a, @b  /  schema.prName @a  /  schema.prName
//       -> the body stored for the procedure in table storedRoutine, the call's arguments bound
//          positionally to its declared parameters;
//   [schema].[fnName](...)  /  schema.fnName(...)  -> (body stored for the function);
//   SCOPE_IDENTITY() -> last_insert_rowid(); schema. / [schema]. prefixes dropped; [x] -> "x".
// String literals and comments are left as they are. A stored body is SQLite SQL already: in it
// only its parameters are replaced and the functions it calls are expanded.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    internal static class SqlServerTranslator
    {
        private static readonly HashSet<string> Schemas = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "audit", "budget", "conman", "core", "demand", "domain", "legacy", "lob", "project", "dbo"
        };

        private const int MaxDepth = 32;

        private enum Kind { Space, Comment, Literal, QuotedName, Word, Symbol }

        private struct Token
        {
            public Kind Kind;
            public string Text;

            public bool IsName
            {
                get { return Kind == Kind.Word || Kind == Kind.QuotedName; }
            }

            // The name without its brackets or quotes.
            public string Name
            {
                get { return Kind == Kind.QuotedName ? Text.Substring(1, Text.Length - 2) : Text; }
            }

            public bool Is(string symbol)
            {
                return Kind == Kind.Symbol && Text == symbol;
            }
        }

        private sealed class Routine
        {
            public string[] Parameters;
            public List<Token> Body;
        }

        // prelude: for a procedure whose body holds several statements that return rows, the
        // statements before the last of them, which run first so that its rows are the result.
        public static string Translate(SQLiteConnection connection, string sql, out string prelude)
        {
            prelude = null;
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            List<Token> tokens = Tokenize(sql);
            string procedure = TranslateProcedureCall(connection, tokens);
            return procedure == null ? Translate(connection, tokens, 0, tokens.Count, null, 0) : SplitAtLastSelect(procedure, out prelude);
        }

        private static string SplitAtLastSelect(string sql, out string prelude)
        {
            prelude = null;
            List<Token> tokens = Tokenize(sql);
            List<int> selects = new List<int>();
            int start = 0;
            for (int i = 0; i <= tokens.Count; i++)
            {
                if (i == tokens.Count || tokens[i].Is(";"))
                {
                    if (ReturnsRows(tokens, start, i))
                    {
                        selects.Add(start);
                    }
                    start = i + 1;
                }
            }
            // A procedure with several statements that return rows gives here only the rows of the
            // last of them, with the earlier ones run first as prelude. SQL Server returns one
            // result set per such statement.
            if (selects.Count < 2)
            {
                return sql;
            }
            int last = selects[selects.Count - 1];
            prelude = string.Concat(tokens.Take(last).Select(t => t.Text));
            return string.Concat(tokens.Skip(last).Select(t => t.Text));
        }

        // SELECT ..., VALUES ... or WITH ... SELECT ...
        private static bool ReturnsRows(List<Token> tokens, int start, int end)
        {
            int depth = 0;
            for (int i = start; i < end; i++)
            {
                if (tokens[i].Is("(")) depth++;
                else if (tokens[i].Is(")")) depth--;
                else if (depth == 0 && tokens[i].Kind == Kind.Word)
                {
                    string word = tokens[i].Text.ToUpperInvariant();
                    if (word == "SELECT" || word == "VALUES") return true;
                    if (word == "INSERT" || word == "UPDATE" || word == "DELETE" || word == "REPLACE") return false;
                    if (word != "WITH" && i == Skip(tokens, start)) return false;
                }
            }
            return false;
        }

        // exec schema.prName arg, arg / schema.prName arg, arg / schema.prName: the whole command is a
        // call of a stored procedure. Null when the text is not such a call.
        private static string TranslateProcedureCall(SQLiteConnection connection, List<Token> tokens)
        {
            int i = Skip(tokens, 0);
            if (i < tokens.Count && tokens[i].Kind == Kind.Word
                && (tokens[i].Text.Equals("exec", StringComparison.OrdinalIgnoreCase) || tokens[i].Text.Equals("execute", StringComparison.OrdinalIgnoreCase)))
            {
                i = Skip(tokens, i + 1);
            }
            if (!IsSchemaName(tokens, i))
            {
                return null;
            }
            int next = i + 3;
            if (next < tokens.Count && tokens[next].Kind != Kind.Space && tokens[next].Kind != Kind.Comment && !tokens[next].Is(";"))
            {
                return null;
            }
            int end = tokens.FindIndex(next, t => t.Is(";"));
            if (end < 0)
            {
                end = tokens.Count;
            }
            if (Skip(tokens, end + 1) < tokens.Count)
            {
                return null;
            }
            Routine routine = FindRoutine(connection, tokens[i].Name + "." + tokens[i + 2].Name);
            if (routine == null)
            {
                return null;
            }
            // Arguments are bound to parameters by position only. An argument written as @name =
            // value, which SQL Server binds by name, is passed here whole, in parentheses, to the
            // parameter in its position.
            List<string> arguments = SplitArguments(tokens, next, end).Select(a => Argument(connection, tokens, a.Item1, a.Item2, null, 0)).ToList();
            return Expand(connection, routine, arguments, 0);
        }

        // parameters is null for the project's SQL and holds the arguments inside a stored body.
        private static string Translate(SQLiteConnection connection, List<Token> tokens, int start, int end, Dictionary<string, string> parameters, int depth)
        {
            bool body = parameters != null;
            StringBuilder sql = new StringBuilder();
            for (int i = start; i < end; i++)
            {
                Token token = tokens[i];
                if (body && token.Kind == Kind.Word && parameters.ContainsKey(token.Text))
                {
                    sql.Append(parameters[token.Text]);
                }
                else if (!body && token.Kind == Kind.Word && token.Text.Equals("SCOPE_IDENTITY", StringComparison.OrdinalIgnoreCase))
                {
                    // SCOPE_IDENTITY() becomes last_insert_rowid(), which gives an integer, and 0
                    // on a connection that has made no insert. SQL Server's SCOPE_IDENTITY gives a
                    // numeric(38,0) value, and NULL when its scope made no insert.
                    sql.Append("last_insert_rowid");
                }
                else if (i + 2 < end && IsSchemaName(tokens, i))
                {
                    Token name = tokens[i + 2];
                    int open = Skip(tokens, i + 3);
                    Routine function = open < end && tokens[open].Is("(") ? FindRoutine(connection, token.Name + "." + name.Name) : null;
                    if (function != null)
                    {
                        int close = Closing(tokens, open, end);
                        List<string> arguments = SplitArguments(tokens, open + 1, close).Select(a => Argument(connection, tokens, a.Item1, a.Item2, parameters, depth)).ToList();
                        sql.Append('(').Append(Expand(connection, function, arguments, depth + 1)).Append(')');
                        i = close;
                    }
                    else if (!body)
                    {
                        sql.Append(Quote(name));
                        i += 2;
                    }
                    else
                    {
                        sql.Append(token.Text);
                    }
                }
                else
                {
                    sql.Append(body ? token.Text : Quote(token));
                }
            }
            return sql.ToString();
        }

        // The body of a routine with its declared parameters replaced by the call's arguments
        // (NULL where an argument is missing).
        private static string Expand(SQLiteConnection connection, Routine routine, List<string> arguments, int depth)
        {
            if (depth > MaxDepth)
            {
                throw new InvalidOperationException("Stored routines call each other too deeply.");
            }
            Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int p = 0; p < routine.Parameters.Length; p++)
            {
                // A missing or empty argument becomes NULL here. SQL Server instead uses the
                // parameter's declared default, or fails the call when the parameter has none.
                parameters[routine.Parameters[p]] = p < arguments.Count && arguments[p].Length > 0 ? arguments[p] : "NULL";
            }
            return Translate(connection, routine.Body, 0, routine.Body.Count, parameters, depth);
        }

        // An argument of a call; one that is more than a single token goes in parentheses.
        private static string Argument(SQLiteConnection connection, List<Token> tokens, int start, int end, Dictionary<string, string> parameters, int depth)
        {
            string text = Translate(connection, tokens, start, end, parameters, depth);
            int count = 0;
            for (int i = start; i < end; i++)
            {
                if (tokens[i].Kind != Kind.Space && tokens[i].Kind != Kind.Comment)
                {
                    count++;
                }
            }
            return count > 1 ? "(" + text + ")" : text;
        }

        private static Routine FindRoutine(SQLiteConnection connection, string name)
        {
            string parameters;
            string body;
            try
            {
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "select parameters, body from storedRoutine where name = @name";
                    command.Parameters.AddWithValue("@name", name);
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            return null;
                        }
                        parameters = reader.IsDBNull(0) ? string.Empty : reader.GetString(0);
                        body = reader.GetString(1);
                    }
                }
            }
            catch (SQLiteException)
            {
                // No storedRoutine table in this database.
                return null;
            }
            return new Routine
            {
                Parameters = parameters.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).Select(p => p.StartsWith("@") ? p : "@" + p).ToArray(),
                Body = Tokenize(body)
            };
        }

        // name . name where the first is one of the known schemas.
        private static bool IsSchemaName(List<Token> tokens, int i)
        {
            return i + 2 < tokens.Count && tokens[i].IsName && Schemas.Contains(tokens[i].Name)
                && tokens[i + 1].Is(".") && tokens[i + 2].IsName;
        }

        // The comma-separated arguments between start and end, as token ranges, trimmed.
        private static List<Tuple<int, int>> SplitArguments(List<Token> tokens, int start, int end)
        {
            List<Tuple<int, int>> arguments = new List<Tuple<int, int>>();
            int depth = 0;
            int from = start;
            for (int i = start; i <= end; i++)
            {
                if (i == end || (depth == 0 && tokens[i].Is(",")))
                {
                    int a = from;
                    int b = i;
                    while (a < b && (tokens[a].Kind == Kind.Space || tokens[a].Kind == Kind.Comment)) a++;
                    while (b > a && (tokens[b - 1].Kind == Kind.Space || tokens[b - 1].Kind == Kind.Comment)) b--;
                    arguments.Add(Tuple.Create(a, b));
                    from = i + 1;
                }
                else if (tokens[i].Is("("))
                {
                    depth++;
                }
                else if (tokens[i].Is(")"))
                {
                    depth--;
                }
            }
            if (arguments.Count == 1 && arguments[0].Item1 == arguments[0].Item2)
            {
                arguments.Clear();
            }
            return arguments;
        }

        // Index of the parenthesis that closes the one at open.
        private static int Closing(List<Token> tokens, int open, int end)
        {
            int depth = 0;
            for (int i = open; i < end; i++)
            {
                if (tokens[i].Is("(")) depth++;
                else if (tokens[i].Is(")") && --depth == 0) return i;
            }
            throw new InvalidOperationException("Unbalanced parentheses in a function call.");
        }

        private static int Skip(List<Token> tokens, int i)
        {
            while (i < tokens.Count && (tokens[i].Kind == Kind.Space || tokens[i].Kind == Kind.Comment))
            {
                i++;
            }
            return i;
        }

        // [x] -> "x"; everything else unchanged.
        private static string Quote(Token token)
        {
            if (token.Kind == Kind.QuotedName && token.Text[0] == '[')
            {
                return "\"" + token.Name.Replace("\"", "\"\"") + "\"";
            }
            return token.Text;
        }

        private static List<Token> Tokenize(string sql)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                Kind kind;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    kind = Kind.Space;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    kind = Kind.Comment;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int close = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = close < 0 ? sql.Length : close + 2;
                    kind = Kind.Comment;
                }
                else if (c == '\'' || c == '"' || c == '`' || c == '[')
                {
                    char closing = c == '[' ? ']' : c;
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == closing)
                        {
                            // A doubled quote stands for one quote character.
                            if (closing != ']' && i + 1 < sql.Length && sql[i + 1] == closing)
                            {
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        i++;
                    }
                    kind = c == '\'' ? Kind.Literal : Kind.QuotedName;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '$' || c == '#')
                {
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '#')) i++;
                    kind = Kind.Word;
                }
                else
                {
                    i++;
                    kind = Kind.Symbol;
                }
                tokens.Add(new Token { Kind = kind, Text = sql.Substring(start, i - start) });
            }
            return tokens;
        }
    }
}
