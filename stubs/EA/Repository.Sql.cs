// Stand-in for the EA host's Repository.SQLQuery and Repository.Execute: the model's data is put
// into an in-memory SQLite database (tables t_package, t_object, t_diagram, t_diagramobjects,
// t_xref with the host's column names) and the statement runs there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Mono.Data.Sqlite;

namespace EA
{
    public partial class Repository
    {
        private static readonly string[] XrefColumns =
            { "XrefID", "Name", "Type", "Visibility", "Namespace", "Requirement", "Constraint", "Behavior", "Partition", "Description", "Client", "Supplier", "Link" };

        /// <summary>
        /// Runs a SELECT on the model's data; returns
        /// &lt;EADATA&gt;&lt;Dataset_0&gt;&lt;Data&gt;&lt;Row&gt;&lt;Column&gt;value&lt;/Column&gt;...&lt;/Row&gt;...&lt;/Data&gt;&lt;/Dataset_0&gt;&lt;/EADATA&gt;.
        /// </summary>
        public string SQLQuery(string sql)
        {
            using (var connection = OpenDatabase())
            using (var command = new SqliteCommand(sql, connection))
            using (var reader = command.ExecuteReader())
            {
                var data = new XElement("Data");
                while (reader.Read())
                    data.Add(new XElement("Row", Enumerable.Range(0, reader.FieldCount).Select(i =>
                        new XElement(XmlConvert.EncodeLocalName(reader.GetName(i)),
                            reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)))));
                return new XElement("EADATA", new XElement("Dataset_0", data)).ToString();
            }
        }

        /// <summary>
        /// Stub form of the host's Execute: runs a write statement on the model's data, the values
        /// bound in order to its "?" placeholders. Changes to t_xref are kept in the model (and
        /// written to the model file); changes to the other tables are not carried back.
        /// </summary>
        public bool Execute(string sql, params object[] values)
        {
            using (var connection = OpenDatabase())
            {
                using (var command = new SqliteCommand(sql, connection))
                {
                    foreach (var value in values)
                        command.Parameters.Add(new SqliteParameter { Value = value });
                    command.ExecuteNonQuery();
                }
                XrefList.Clear();
                using (var command = new SqliteCommand("SELECT * FROM t_xref", connection))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        XrefList.Add(Enumerable.Range(0, reader.FieldCount).Where(i => !reader.IsDBNull(i))
                            .ToDictionary(reader.GetName, i => Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)));
            }
            return true;
        }

        private SqliteConnection OpenDatabase()
        {
            // Each call builds a fresh in-memory database that holds only the tables and columns
            // filled below. Unlike the host, whose SQL runs against its full repository database,
            // a statement that names any other table or column fails here.
            var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            using (var transaction = connection.BeginTransaction())
            {
                Fill(connection, "t_package", new[] { "Package_ID", "Name", "Parent_ID", "ea_guid", "TPos" },
                    PackageList.Select(p => new object[] { p.PackageID, p.Name, p.ParentID, p.PackageGUID, p.TreePos }));
                Fill(connection, "t_object", new[] { "Object_ID", "Object_Type", "Name", "Alias", "Stereotype", "Package_ID", "ParentID", "ea_guid", "PDATA1" },
                    ElementList.Select(e => new object[] { e.ElementID, e.Type, e.Name, e.Alias, e.Stereotype, e.PackageID, e.ParentID, e.ElementGUID, e.OwnPackage?.PackageID.ToString() }));
                Fill(connection, "t_diagram", new[] { "Diagram_ID", "Package_ID", "ParentID", "Diagram_Type", "Name", "Stereotype", "StyleEx", "ea_guid" },
                    DiagramList.Select(d => new object[] { d.DiagramID, d.PackageID, d.ParentID, d.Type, d.Name, d.StereotypeEx, d.StyleEx, d.DiagramGUID }));
                // Diagram y values grow downwards as negative numbers.
                Fill(connection, "t_diagramobjects", new[] { "Diagram_ID", "Object_ID", "RectTop", "RectLeft", "RectRight", "RectBottom", "Sequence" },
                    DiagramList.SelectMany(d => d.ObjectList.Select((o, i) => new object[] { d.DiagramID, o.ElementID, -o.Top, o.Left, o.Right, -o.Bottom, i + 1 })));
                Fill(connection, "t_xref", XrefColumns,
                    XrefList.Select(row => XrefColumns.Select(c => row.TryGetValue(c, out var value) ? (object)value : null).ToArray()));
                transaction.Commit();
            }
            return connection;
        }

        private static void Fill(SqliteConnection connection, string table, string[] columns, IEnumerable<object[]> rows)
        {
            var names = string.Join(", ", columns.Select(c => "\"" + c + "\""));
            using (var create = new SqliteCommand($"CREATE TABLE {table} ({names})", connection))
                create.ExecuteNonQuery();
            using (var insert = new SqliteCommand($"INSERT INTO {table} ({names}) VALUES ({string.Join(", ", columns.Select(c => "?"))})", connection))
            {
                var parameters = columns.Select(c => new SqliteParameter()).ToArray();
                insert.Parameters.AddRange(parameters);
                foreach (var row in rows)
                {
                    for (int i = 0; i < columns.Length; i++)
                        parameters[i].Value = row[i] ?? DBNull.Value;
                    insert.ExecuteNonQuery();
                }
            }
        }
    }
}
