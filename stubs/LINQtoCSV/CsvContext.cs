// Stand-in for the LinqToCsv package (namespace LINQtoCSV), which no registry here serves.
// Only the members the code calls: CsvColumnAttribute, CsvFileDescription and CsvContext's
// Read and Write. Columns are the public string properties that carry [CsvColumn], ordered by
// FieldIndex and named by Name; on reading, a header line maps columns by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace LINQtoCSV
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CsvColumnAttribute : Attribute
    {
        public string Name { get; set; }
        public int FieldIndex { get; set; } = int.MaxValue;
        public bool CanBeNull { get; set; } = true;
        public int CharLength { get; set; } = int.MaxValue;
    }

    public class CsvFileDescription
    {
        public char SeparatorChar { get; set; } = ',';
        public bool FirstLineHasColumnNames { get; set; } = true;
    }

    public class CsvContext
    {
        /// <summary>
        /// Reads the whole stream into a list before returning, whereas LINQtoCSV's Read defers
        /// reading until the result is enumerated.
        /// </summary>
        public IEnumerable<T> Read<T>(StreamReader stream, CsvFileDescription fileDescription) where T : new()
        {
            var columns = Columns(typeof(T));
            var order = columns;
            var rows = new List<T>();
            string line;
            bool first = true;
            while ((line = stream.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                var fields = Split(line, fileDescription.SeparatorChar);
                if (first && fileDescription.FirstLineHasColumnNames)
                {
                    // A header name that matches no column is skipped here, whereas LINQtoCSV
                    // throws for a column name not found in the type.
                    order = fields.Select(f => columns.FirstOrDefault(c => string.Equals(c.Name, f.Trim(), StringComparison.OrdinalIgnoreCase))).ToList();
                    first = false;
                    continue;
                }
                first = false;
                var row = new T();
                for (int i = 0; i < fields.Count && i < order.Count; i++)
                {
                    var column = order[i];
                    if (column == null) continue;
                    string value = fields[i];
                    if (value.Length == 0 && !column.Attribute.CanBeNull)
                        throw new FormatException(string.Format("Column \"{0}\" can not be empty.", column.Name));
                    if (value.Length > column.Attribute.CharLength)
                        throw new FormatException(string.Format("Column \"{0}\" is longer than {1} characters.", column.Name, column.Attribute.CharLength));
                    column.Property.SetValue(row, value.Length == 0 ? null : Convert.ChangeType(value, Nullable.GetUnderlyingType(column.Property.PropertyType) ?? column.Property.PropertyType));
                }
                rows.Add(row);
            }
            return rows;
        }

        public void Write<T>(IEnumerable<T> values, TextWriter stream, CsvFileDescription fileDescription)
        {
            var columns = Columns(typeof(T));
            string separator = fileDescription.SeparatorChar.ToString();
            if (fileDescription.FirstLineHasColumnNames)
                stream.WriteLine(string.Join(separator, columns.Select(c => Quote(c.Name, fileDescription.SeparatorChar))));
            foreach (var value in values)
                stream.WriteLine(string.Join(separator, columns.Select(c => Quote(Convert.ToString(c.Property.GetValue(value)), fileDescription.SeparatorChar))));
            stream.Flush();
        }

        public void Write<T>(IEnumerable<T> values, string fileName, CsvFileDescription fileDescription)
        {
            using (var writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                Write(values, writer, fileDescription);
            }
        }

        class Column
        {
            public PropertyInfo Property;
            public CsvColumnAttribute Attribute;
            public string Name => Attribute.Name ?? Property.Name;
        }

        static List<Column> Columns(Type type)
        {
            // Only properties carrying [CsvColumn] become columns here. LINQtoCSV by default also
            // uses public fields and properties without the attribute, unless
            // EnforceCsvColumnAttribute is set.
            return type.GetProperties()
                .Select(p => new Column { Property = p, Attribute = p.GetCustomAttribute<CsvColumnAttribute>() })
                .Where(c => c.Attribute != null)
                .OrderBy(c => c.Attribute.FieldIndex)
                .ToList();
        }

        static string Quote(string value, char separator)
        {
            if (value == null) return "";
            if (value.IndexOf(separator) < 0 && value.IndexOf('"') < 0 && value.IndexOf('\n') < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        static List<string> Split(string line, char separator)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == separator) { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            fields.Add(field.ToString());
            return fields;
        }
    }
}
