using System;
using System.Linq;
using System.Xml.Linq;
using EA;

namespace Toolbox.Core.Logic
{
    /// <summary>
    /// Keeps the matrix of a diagram: the four life-cycle columns and the hierarchy level rows a
    /// diagram is divided into. A matrix is stored as rows of t_xref whose Client is the diagram
    /// GUID, Name "Matrix" and Type the matrix type. Partition numbers the columns and rows;
    /// Description holds the geometry, separated by commas:
    /// <list type="bullet">
    /// <item>column: "Col,&lt;life-cycle&gt;,&lt;stage&gt;,&lt;width&gt;,&lt;left&gt;,&lt;right&gt;", e.g. "Col,Type,Development,200,160,360"</item>
    /// <item>row: "Row,&lt;level&gt;,&lt;height&gt;,&lt;top&gt;", e.g. "Row,Station,100,400"</item>
    /// </list>
    /// Columns start at x 160 and rows at y 100 (counted downwards). Sorted by Description the
    /// four columns come first.
    /// </summary>
    public static class MatrixLogic
    {
        private const string MatrixXrefName = "Matrix";
        private const int ColumnsLeft = 160;
        private const int ColumnWidth = 200;
        private const int RowsTop = 100;
        private const int RowHeight = 100;

        private static readonly string[][] LifeCycleColumns =
        {
            new[] { "Type", "Development" },
            new[] { "Type", "Maintenance Usage" },
            new[] { "Instance", "Production" },
            new[] { "Instance", "Maintenance Usage" }
        };

        private static readonly string[] LevelRows =
        {
            "Connected World", "Enterprise", "Work Unit", "Station", "Control Device", "Field Device", "Product"
        };

        /// <summary>
        /// Returns the type of the diagram's matrix, or "" when the diagram has none.
        /// </summary>
        public static string CheckForExistingMatrix(Repository repository, string diagramGuid)
        {
            var rows = XDocument.Parse(repository.SQLQuery("SELECT Name, Client, Type FROM t_xref;"))
                .Root.Descendants("Row");
            var matrixRow = rows.FirstOrDefault(row =>
                (string)row.Element("Name") == MatrixXrefName && (string)row.Element("Client") == diagramGuid);
            return matrixRow == null ? "" : (string)matrixRow.Element("Type") ?? "";
        }

        /// <summary>
        /// Removes the matrix of the diagram with the given GUID; diagramId names the same diagram
        /// in the log.
        /// </summary>
        public static void RemoveExistingMatrixFromDiagram(Repository repository, int diagramId, string diagramGuid)
        {
            repository.Execute("DELETE FROM t_xref WHERE Name = ? AND Client = ?", MatrixXrefName, diagramGuid);
            System.Diagnostics.Trace.WriteLine("Matrix removed from diagram " + diagramId);
        }

        /// <summary>
        /// Divides the diagram into the matrix of the given type; a matrix already there is
        /// replaced.
        /// </summary>
        public static void CreateMatrixInDiagram(Repository repository, Diagram diagram, string matrixType)
        {
            RemoveExistingMatrixFromDiagram(repository, diagram.DiagramID, diagram.DiagramGUID);

            var left = ColumnsLeft;
            for (int i = 0; i < LifeCycleColumns.Length; i++)
            {
                var description = string.Join(",", "Col", LifeCycleColumns[i][0], LifeCycleColumns[i][1],
                    ColumnWidth, left, left + ColumnWidth);
                AddMatrixRow(repository, diagram, matrixType, i + 1, description);
                left += ColumnWidth;
            }

            var top = RowsTop;
            for (int i = 0; i < LevelRows.Length; i++)
            {
                var description = string.Join(",", "Row", LevelRows[i], RowHeight, top);
                AddMatrixRow(repository, diagram, matrixType, i + 1, description);
                top += RowHeight;
            }
        }

        private static void AddMatrixRow(Repository repository, Diagram diagram, string matrixType, int partition, string description)
        {
            repository.Execute("INSERT INTO t_xref (XrefID, Name, Type, Partition, Description, Client) VALUES (?, ?, ?, ?, ?, ?)",
                "{" + Guid.NewGuid().ToString().ToUpper() + "}", MatrixXrefName, matrixType, partition.ToString(), description, diagram.DiagramGUID);
        }
    }
}
