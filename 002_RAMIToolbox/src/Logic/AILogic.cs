/*
 * Five public actions read a model repository, each starting from the object selected in the
 * project browser: a KPI summary, a display of pricing tags, a machine layout CSV, a scheduling
 * script and an export of maintenance parameters. The package-based actions gather elements
 * through recursive find helpers. These helpers walk the selected package and then each
 * sub-package depth first, appending to lists passed by ref. The action then reads tagged values
 * or attribute defaults from what was gathered. Results appear in message boxes or go to files on
 * disk: a CSV, a Python script filled from a template, and an XML settings file updated one value
 * at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.Security.Policy;

namespace RAMIToolbox.Logic
{
    // Eingabe in EA Funktioniert nur wenn im Projektbrowser auch ein Ordner ausgewählt ist.
    internal static class AILogic
    {
        /// <summary>
        /// RAMI 40 - Business Layer - Kalkulation KPI
        /// </summary>
        /// <param name="Repository"></param>
        public static void CalculateKPI(EA.Repository Repository)
        {
            // The selected package is the root of the search, and findElements also walks every
            // nested package, so the KPIs cover the whole subtree.
            EA.Package selectedElement = Repository.GetContextObject();
            List<EA.Element> operatorelements = new List<EA.Element>();
            List<EA.Element> timeelements = new List<EA.Element>();
            List<EA.Element> databaseelements = new List<EA.Element>();

            // The three tests in findElements are independent, so one element can land in more
            // than one list; for example, a BusinessEntity whose Type is Activity counts both for
            // Employees and for Time.
            findElements(ref operatorelements, ref timeelements, ref databaseelements, selectedElement);
            EA.TaggedValue taggedValue;
            // numberOfPeople sums Employees of every BusinessEntity, while numberOfOperators sums
            // only those named Production; both feed the percentage in the message.
            int numberOfPeople = 0;
            int numberOfOperators = 0;
            int processTime = 0;
            string EMR = "";
            // EMR and DT stay empty and show as blanks in the message when no Note carries those
            // tags.
            string DT = "";

            foreach (EA.Element element in operatorelements)
            {
                try
                {
                    taggedValue = element.TaggedValues.GetByName("Employees");
                    // A BusinessEntity without a numeric Employees tag is skipped by the empty
                    // catch, like the Time, Downtime and EMR steps.
                    numberOfPeople += Convert.ToInt32(taggedValue.Value);
                    // The name test runs after the sum, so a Production entity adds its Employees
                    // to both totals; a non-numeric value throws before either total changes.
                    if (element.Name == "Production")
                    {
                        numberOfOperators += Convert.ToInt32(taggedValue.Value);
                    };
                }
                catch
                {

                }
            }
            foreach (EA.Element element in timeelements)
            {
                try
                {
                    taggedValue = element.TaggedValues.GetByName("Time");
                    // Times are summed as minutes, the unit shown in the message; activities
                    // tagged 30, 45 and 15 give 90 min.
                    processTime += Convert.ToInt32(taggedValue.Value);
                }
                catch
                {

                }

            }
            foreach (EA.Element element in databaseelements)
            {
                try
                {
                    // Downtime and EMR are read in separate try blocks, so a Note with only one of
                    // the two tags still sets that one.
                    taggedValue = element.TaggedValues.GetByName("Downtime");
                    // Each Note overwrites the previous value, so the last Note in walk order
                    // wins, and those of a sub-package come after those of its parent.
                    DT = taggedValue.Value;
                }
                catch
                {

                }
                try
                {
                    taggedValue = element.TaggedValues.GetByName("EMR");
                    EMR = taggedValue.Value;
                }
                catch
                {

                }

            }

            // Operators are Employees summed only over elements named "Production", shown as an
            // integer percentage of all Employees. Example: 12 of 48 gives 1200 / 48 = 25%.
            // Multiplying by 100 before dividing keeps the fraction; the other order would give 0
            // for anything under all. With no Employees at all the share is shown as 0%.
            MessageBox.Show("Number of operators in the factory: " + Convert.ToString(numberOfPeople == 0 ? 0 : (numberOfOperators * 100) / numberOfPeople) + "%" + "\nE2E production time: " + Convert.ToString(processTime) + " min" + "\nEmergency Maintenance Rate: " + EMR + "\nDowntime: " + DT + " min");
        }

        //finds elements that are of interest to calculate KPI
        private static void findElements(ref List<EA.Element> operatorelements, ref List<EA.Element> timeelements, ref List<EA.Element> databaseelements, EA.Package selectedElement)
        {

            // Elements of this package are handled first, then each child package in full; this
            // order decides which Note sets DT and EMR last.
            foreach (EA.Element element in selectedElement.Elements)
            {
                if (element.Stereotype == "BusinessEntity")
                { operatorelements.Add(element); } //find all elements that are business Entities aka. operators

                if (element.Type == "Activity")
                { timeelements.Add(element); } //find all related activities to count times
                if (element.Type == "Note")
                { databaseelements.Add(element); } //find all elements of class database that save the current performance of the system
            }
            // All recursion levels append to the same three lists passed by ref, so nothing is
            // merged afterwards.
            foreach (EA.Package childPackage in selectedElement.Packages)
            {
                findElements(ref operatorelements, ref timeelements, ref databaseelements, childPackage);
            }
        }


        /// <summary>
        /// RAMI 40 - Business Layer - Preisoptimierung: Eingabe von Tag Values manuell. Standardwerte stehen in den Tagged Values.
        /// </summary>
        /// <param name="Repository"></param>

        public static void OptimizePrice(EA.Repository Repository)
        {
            // Unlike the other actions, this one needs a single element selected, not a package.
            EA.Element selectedElement = Repository.GetContextObject();
            // Any other stereotype ends without a message, so the user gets no feedback.
            if (selectedElement.Stereotype == "BusinessEntity")
            {
                try
                {
                    // All eight tags are read before anything is shown, so one missing tag sends
                    // control to the catch, which replaces the whole summary with the prompt.
                    EA.TaggedValue unitCost = selectedElement.TaggedValues.GetByName("unit_cost");
                    EA.TaggedValue a_q = selectedElement.TaggedValues.GetByName("a_q");
                    EA.TaggedValue b_q = selectedElement.TaggedValues.GetByName("b_q");
                    EA.TaggedValue k = selectedElement.TaggedValues.GetByName("k");
                    EA.TaggedValue price_max = selectedElement.TaggedValues.GetByName("price_max");
                    EA.TaggedValue price_step = selectedElement.TaggedValues.GetByName("price_step");
                    EA.TaggedValue q_0 = selectedElement.TaggedValues.GetByName("q_0");
                    EA.TaggedValue T = selectedElement.TaggedValues.GetByName("T");

                    // Values are shown exactly as stored; nothing is parsed or computed here.
                    MessageBox.Show("Time steps in the price schedule: T = " + T.Value +
                                "\nMaximum valid price, dollars: price_max = " + price_max.Value +
                                 "\nMinimum valid price change, dollars: price_step = " + price_step.Value +
                                "\nIntercept in the demand function q_t: q_0 = " + q_0.Value +
                                "\nSlope in the demand function, q_t: k = " + k.Value +
                                 "\nProduct production cost, dollars: unit_cost = " + unitCost.Value +
                                 "\nResponse coefficient for price increase : a_q = " + a_q.Value +
                                  "\nResponse coefficient for price decrease: b_q = " + b_q.Value);
                }
                catch
                {
                    MessageBox.Show("Please fill in the tags unit_cost, a_q, b_q, k, price_max, price_step, q_0 and T!");
                }
            }

        }

        /// <summary>
        /// RAMI 40 - 3.1 - CAD Models Mintypenlayout
        /// </summary>
        /// <param name="Repository"></param>
        public static void OptimizeLayout(EA.Repository Repository)
        {
            EA.Package selectedElement = Repository.GetContextObject();
            List<EA.Element> machines = new List<EA.Element>();
            // A supplier traced from two Machine elements is collected twice and so gets two rows.
            findMachines(ref machines, selectedElement, Repository);
            StringBuilder sb = new StringBuilder();
            string length = "";
            string width = "";
            string clearanceX = "";
            string clearanceY = "";
            var roundlength = "";

            // j is 1-based because it is the row number written in the first CSV column; the list
            // itself is read at j - 1.
            for (int j = 1; j <= machines.Count; j++)
            {
                // length, width and clearances are cleared for each machine, so a missing attribute
                // gives an empty field rather than the previous machine's value.
                length = width = clearanceX = clearanceY = "";
                // If an attribute name repeats, the last one read wins.
                foreach (EA.Attribute attribute in machines[j - 1].Attributes)
                {
                    if (attribute.Name == "Length")
                        length = attribute.Default;
                    if (attribute.Name == "Width")
                        width = attribute.Default;
                    if (attribute.Name == "Clearance X")
                        clearanceX = attribute.Default;
                    if (attribute.Name == "Clearance Y")
                        clearanceY = attribute.Default;
                }
                // Each size is cut down to a multiple of 10 and then 10 is added, so length 123
                // and width 47 give "130 x 50", and 120 gives 130. An empty or non-numeric Length
                // or Width makes Convert.ToInt32 throw, nothing here catches it, and no file is
                // written.
                roundlength = (Convert.ToInt32(length) - (Convert.ToInt32(length) % 10) + 10) + " x " + (Convert.ToInt32(width) - (Convert.ToInt32(width) % 10) + 10);
                // Columns are row number, length, width, clearance X, clearance Y and rounded
                // size; there is no header and values are not quoted, so a comma inside a value
                // shifts the columns.
                string newLine = string.Format("{0},{1},{2},{3},{4},{5}", j, length, width, clearanceX, clearanceY, roundlength);
                sb.AppendLine(newLine);
            }

            // The file is replaced as a whole; with no machines found it is written empty.
            File.WriteAllText(@"C:\Users\user01\Desktop\\test.csv", sb.ToString());
        }

        private static void findMachines(ref List<EA.Element> machines, EA.Package selectedElement, EA.Repository Repository)
        {

            foreach (EA.Element element in selectedElement.Elements)
            {
                // Only Machine elements are followed, but the rows describe the elements at the
                // supplier end of their trace connectors.
                if (element.Stereotype == "Machine")
                {
                    foreach (EA.Connector connector in element.Connectors)
                    {
                        if (connector.Stereotype == "trace")
                        {
                            machines.Add(Repository.GetElementByID(connector.SupplierID));
                        }

                    }
                }
            }
            foreach (EA.Package childPackage in selectedElement.Packages)
            {
                findMachines(ref machines, childPackage, Repository);
            }
        }

        /// <summary>
        /// RAMI 40 - 3.2 Production scheduler
        /// </summary>
        /// <param name="Repository"></param>
        public static void ScheduleProduction(EA.Repository Repository)
        {
            EA.Package selectedElement = Repository.GetContextObject();
            List<int> groups = new List<int>();
            // groups gets one entry per Group tag, so an element with two Group tags adds two
            // entries.
            findGroups(ref groups, selectedElement);
            int group1 = 0;
            int group2 = 0;
            int group3 = 0;

            // Values other than 1, 2 and 3 are not counted in any group but still count toward
            // groups.Count, which fills CREATEACTUALNUMBER.
            foreach (int item in groups)
            {
                if (item == 1)
                    group1++;
                if (item == 2)
                    group2++;
                if (item == 3)
                    group3++;
            };

            // Both lists run group 2 first, then group 1, then group 3. For example, groups 1, 2,
            // 2, 3 give "[2, 2, 1, 3]" and "[0, 1], [2], [3]".
            var sbNumberOfEqualMachines = new StringBuilder("[");
            var sbOrdering = new StringBuilder("[");

            for (int i = 0; i < group2; i++)
            {
                if (i == 0)
                {
                    sbNumberOfEqualMachines.Append("2");
                    sbOrdering.Append(i);
                }
                else
                {
                    sbNumberOfEqualMachines.Append(", 2");
                    sbOrdering.Append(", " + i.ToString());
                }
            };
            // The separator is written even when a group is empty, so with no group-1 entries the
            // ordering becomes "[0, 1], [], [3]".
            sbOrdering.Append("], [");

            // The index runs on from group2, so ordering numbers stay consecutive across the three
            // groups.
            for (int i = group2; i < group1 + group2; i++)
            {
                // The leading ", " is left out for the very first entry, when group 2 is empty.
                sbNumberOfEqualMachines.Append(i == 0 ? "1" : ", 1");
                if (i == group2)
                    sbOrdering.Append(i);
                else
                    sbOrdering.Append(", " + i.ToString());
            }

            sbOrdering.Append("], [");

            for (int i = group2 + group1; i < group1 + group2 + group3; i++)
            {
                sbNumberOfEqualMachines.Append(i == 0 ? "3" : ", 3");
                if (i == group2 + group1)
                    sbOrdering.Append(i);
                else
                    sbOrdering.Append(", " + i.ToString());
            }

            sbNumberOfEqualMachines.Append("]");
            sbOrdering.Append("]");

            // The first run keeps the script with its placeholders as a template beside it, and
            // every run fills the script from that template, so a later run replaces them again.
            if (!File.Exists(@"C:\Users\user01\Desktop\\initialize_env_template.py"))
                File.WriteAllText(@"C:\Users\user01\Desktop\\initialize_env_template.py", File.ReadAllText(@"C:\Users\user01\Desktop\\initialize_env.py"));
            // The script is always rebuilt from the template, because after the first run the
            // script itself no longer holds the placeholders.
            var scriptPythonText = File.ReadAllText(@"C:\Users\user01\Desktop\\initialize_env_template.py");
            // Replace changes every occurrence of a placeholder in the text.
            scriptPythonText = scriptPythonText.Replace("CREATEACTUALNUMBER", groups.Count.ToString());
            scriptPythonText = scriptPythonText.Replace("CREATEORDERCOUNT", sbOrdering.ToString());
            scriptPythonText = scriptPythonText.Replace("CREATENUMBEROFGROUPS", sbNumberOfEqualMachines.ToString());
            File.WriteAllText(@"C:\Users\user01\Desktop\\initialize_env.py", scriptPythonText);
        }


        //finds elements and their group number, to feed algorithm
        private static void findGroups(ref List<int> groups, EA.Package selectedElement)
        {
            foreach (EA.Element element in selectedElement.Elements)
            {
                // The non-short-circuit | evaluates both comparisons, with the same result as ||
                // here.
                if (element.Stereotype == "Machine" | element.Stereotype == "Process")
                { 
                    foreach(EA.TaggedValue TV in element.TaggedValues)
                    {
                        if(TV.Name == "Group")
                        {
                            // A non-numeric Group value throws a FormatException that nothing
                            // catches, so ScheduleProduction stops before any file is touched.
                            groups.Add(Convert.ToInt32(TV.Value));
                        }
                    }
                    
                }


            }
            foreach (EA.Package childPackage in selectedElement.Packages)
            {
                findGroups(ref groups, childPackage);
            }
        }


        /// <summary>
        /// RAMI 40 - 3.3 - Predictive Maintanance
        /// </summary>
        /// <param name="Repository"></param>
        public static void PredictiveMaintenance(EA.Repository Repository)
        {
            EA.Package selectedElement = Repository.GetContextObject();
            List<EA.Element> maintenances = new List<EA.Element>();
            findMaintenance(ref maintenances, selectedElement);

            XPathDocument doc = new XPathDocument(@"C:\Users\user01\Desktop\\Settings.xml");
            XPathNavigator nav = doc.CreateNavigator();
            // Only the first element found with a PA tag is exported.
            if (maintenances.Count == 0)
            {
                MessageBox.Show("No Machine or Process with a PA tag found!");
                return;
            }
            bool exported = true;
            // The parameters come from the element at the supplier end of each connector of that
            // first element.
            foreach (EA.Connector connector in maintenances[0].Connectors)
            {
                // Each tag name becomes an XML element name, and each tag costs a full load and
                // save of the settings file.
                foreach (EA.TaggedValue TV in Repository.GetElementByID(connector.SupplierID).TaggedValues)
                {
                    // A failed write is remembered, so the message does not claim it was exported.
                    exported &= WriteValueTOXML(TV.Name, TV.Value);
                }
            }
            // exported stays true when there are no connectors or tags, so the success message
            // also appears when nothing was written.
            MessageBox.Show(exported ? "Paramters exported!" : "Not all parameters could be exported!");

        }


        private static string ReadValueFromXML(XPathDocument doc, XPathNavigator nav, string pstrValueToRead)
        {
            try
            {
                XPathExpression expr;
                expr = nav.Compile("/settings/" + pstrValueToRead);
                XPathNodeIterator iterator = nav.Select(expr);


                while (iterator.MoveNext())
                {
                    return (iterator.Current.Value);
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                return string.Empty;
            }

        }
        private static bool WriteValueTOXML(string pstrValueToWrite, string Value)
        {
            try
            {
                XmlTextReader reader = new XmlTextReader(@"C:\Users\user01\Desktop\\Settings.xml");
                // With no resolver, the reader does not fetch external DTDs or entities named in
                // the file.
                reader.XmlResolver = null;
                XmlDocument document = new XmlDocument();
                document.Load(reader);
                // The reader is closed before Save so the file is not held open while it is
                // rewritten.
                reader.Close();
                XmlNode node;
                XmlElement element = document.DocumentElement;
                // The path starts at the root, so it only matches when the root element is named
                // settings; otherwise node is null and a new child is appended under whatever root
                // exists. A name that is not valid XPath throws, and the catch returns false.
                node = element.SelectSingleNode("/settings/" + pstrValueToWrite);
                if (node == null)
                {
                    // The appended element reaches the document only when the writer is closed.
                    XmlWriter writer = element.CreateNavigator().AppendChild();
                    writer.WriteElementString(pstrValueToWrite, Value);
                    writer.Close();
                }
                else
                {
                    // Setting InnerText replaces any child content the node already had.
                    node.InnerText = Value;
                }
                document.Save(@"C:\Users\user01\Desktop\\Settings.xml");
                return true;
            }
            catch (Exception Error)
            {
                // Any failure, such as a missing or malformed file, an invalid name or a failed
                // save, leaves the file as last saved and reports false.
                return false;
            }

        }

        /// <summary>
        /// RAMI 40 - 3.3 Predictiv Maintanance: Eingabe der Parameter: : PA (Planning authority) |Min |max |mean |std |cov |Formula |McS |
        /// </summary>
        private static void findMaintenance(ref List<EA.Element> maintenances, EA.Package selectedElement)
        {
            foreach (EA.Element element in selectedElement.Elements)
            {
                // The | again evaluates both comparisons, with the same result as ||.
                if (element.Stereotype == "Machine" | element.Stereotype == "Process")
                {
                    foreach (EA.TaggedValue TV in element.TaggedValues)

                    {
                        if (TV.Name == "PA")
                        {
                            // An element is added once for each PA tag it carries; duplicates do
                            // not matter because PredictiveMaintenance reads only the first entry.
                            maintenances.Add(element);
                        }
                    }

                }


            }
            // Walk order decides which element becomes maintenances[0]: elements of this package
            // come before those in its sub-packages.
            foreach (EA.Package childPackage in selectedElement.Packages)
            {
                findMaintenance(ref maintenances, childPackage);
            }
        }
    }

}
