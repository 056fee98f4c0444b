/*
 * Finds which column and row of a matrix the element selected in the project browser falls in.
 * SearchMatrixLocation uses SQL to read each placement of the element on a diagram, reads that
 * diagram's cross-reference rows describing the matrix, and compares the placement's centre
 * against running column widths and row heights. It shows the matched names in a message box for
 * each placement.
 */
using EA;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace RAMIToolbox.Logic
{
    public class DBLogic
    {
        private const string SqlLikeOperatorStar = "*";
        private const string SqlLikeOperatorPercent = "%";

        /// <summary>
        /// Turns the executing assembly's CodeBase URI into a local path, unescaping sequences such
        /// as %20, and returns that path's folder.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        public static string SqlLikeOperator { get; set; } = SqlLikeOperatorStar;

        public static void SearchMatrixLocation(Repository repository)
        {
            Element selected = repository.GetTreeSelectedObject();

            // Returns one row per diagram placement, so an element shown on two diagrams yields
            // two boxes and two messages.
            var boxQuery = repository.SQLQuery("Select Diagram_ID, RectTop, RectLeft, RectRight, RectBottom from t_diagramobjects where Object_ID = " + selected.ElementID + ";");

            var boxDoc = XDocument.Parse(boxQuery);

            var boxList = boxDoc.Root.Descendants("Row").Select(row => new
            {
                diagid = row.Element("Diagram_ID").Value,
                top = row.Element("RectTop").Value,
                left = row.Element("RectLeft").Value,
                right = row.Element("RectRight").Value,
                bottom = row.Element("RectBottom").Value
            });

            // An element that is on no diagram is in no matrix.
            if (!boxList.Any())
            {
                MessageBox.Show("Not in Matrix!");
            }

            foreach(var box in boxList)
            {
                // Matrix rows are taken from the diagram of this occurrence.
                var matrList = XDocument.Parse(repository.SQLQuery("SELECT Partition, Description FROM t_xref INNER JOIN t_diagram ON t_xref.Client = t_diagram.ea_guid WHERE t_diagram.Diagram_ID = " + box.diagid + ";")).Root.Descendants("Row").Select(row => new
                {
                    part = row.Element("Partition").Value,
                    desc = row.Element("Description").Value
                }).OrderBy(x => x.desc);
                // Rows are sorted by Description. The first four become columns, ordered by
                // Partition text, and the rest become rows, ordered by Partition parsed as a
                // number, which throws if any value is not numeric.
                var horiValues = matrList.Take(4).OrderBy(x => x.part);
                var vertiValues = matrList.Skip(4).OrderBy(x => int.Parse(x.part));

                Dictionary<string, int> horiDict = new Dictionary<string, int>();
                Dictionary<string, int> vertiDict = new Dictionary<string, int>();

                foreach (var x in horiValues)
                {
                    var temp = x.desc.Split(',');
                    // The column key joins the second and third comma fields, and the width is the
                    // third field from the end. For example, "x,A,B,120,y,z" gives "A / B" with
                    // width 120. A duplicate key throws.
                    horiDict.Add(temp[1] + " / " + temp[2], int.Parse(temp[temp.Length - 3]));
                }

                foreach (var x in vertiValues)
                {
                    var temp = x.desc.Split(',');
                    // The row key is the second comma field, and its height is the second field
                    // from the end.
                    vertiDict.Add(temp[1], int.Parse(temp[temp.Length - 2]));
                }

                // Horizontal centre of the box: left 200 and right 300 give 300 - 50 = 250.
                int middleX = Convert.ToInt32(box.right) - (Convert.ToInt32(box.right) - Convert.ToInt32(box.left)) / 2;
                // Vertical centre with its sign flipped: top -150 and bottom -250 give 250 - 100/2
                // = 200.
                int middleY = Convert.ToInt32(box.bottom) * -1 - (Convert.ToInt32(box.bottom) - Convert.ToInt32(box.top)) * -1 / 2;
                // The grid starts at y 100 and x 160, so a centre above or left of these matches
                // nothing.
                int actualY = 100;
                int actualX = 160;
                string actualhorName = "";
                string actualvertiName = "";
                if(middleX >= actualX)
                {
                    foreach(var y in horiDict)
                    {
                        // Widths are added until the running edge passes the centre. Starting from
                        // 160, widths 120 and 150 give edges 280 and 430, so a centre of 250 lands
                        // in the first column.
                        actualX += y.Value;
                        if(middleX < actualX)
                        {
                            actualhorName = y.Key;
                            break;
                        }
                    }
                }
                if(middleY >= actualY)
                {
                    foreach(var z in vertiDict)
                    {
                        actualY += z.Value;
                        if(middleY < actualY)
                        {
                            actualvertiName = z.Key;
                            break;
                        }
                    }
                }
                // A centre beyond the last column or row also leaves a name empty.
                if(actualhorName == "" || actualvertiName == "")
                {
                    MessageBox.Show("Not in Matrix!");
                }
                else
                {
                    MessageBox.Show(actualhorName + "\n" + actualvertiName);
                }
            }


        }
    }

}
