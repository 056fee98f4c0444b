/*
 * Adds a Profile system unit class library to an existing AutomationML file chosen by the user and
 * fills it from the current diagram. Each diagram element that is not the client of an Aggregation
 * connector becomes a system unit class. Its aggregation parts, found through connectors where it
 * is the supplier, become nested internal elements through the two recursive exportChildren
 * overloads. Those overloads also collect Connector-type ends and a name-to-internal-element map,
 * both created afresh for each top-level element. The file is then saved back over itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CAEX_ClassModel;
using static CAEX_ClassModel.CAEXDocument;

namespace RAMIToolbox.Logic
{
    internal class SaveProfileLogic
    {
        /// <summary>
        /// Kept for the exportChildren overloads, which resolve connector ends by element ID.
        /// </summary>
        private EA.Repository repo;

        public SaveProfileLogic(EA.Repository repository)
        {
            repo = repository;
            EA.Diagram activeDiagram = repository.GetContextObject();
            // An open dialog, so the chosen file already exists and can be loaded and extended.
            System.Windows.Forms.OpenFileDialog saveFile = new OpenFileDialog();
            saveFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFile.Filter = "AutomationML files (*.aml, *.xml)|*.aml;*.xml";
            saveFile.FilterIndex = 0;
            saveFile.RestoreDirectory = true;

            if (saveFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CAEXDocument aml = CAEXDocument.New_CAEXDocument();
                // The first new document is discarded, and the loaded file is extended and saved
                // back to the chosen file.
                aml = CAEXDocument.LoadFromFile(saveFile.FileName);

                CAEXFileType caex = aml.CAEXFile;
                var profile = caex.New_SystemUnitClassLibHierarchy("Profile");

                foreach (EA.DiagramObject el in activeDiagram.DiagramObjects)
                {
                    EA.Element diagramElement = repository.GetElementByID(el.ElementID);
                    // Created per diagram element, so ends and names from one top-level tree do
                    // not carry into the next.
                    Dictionary<EA.Element, EA.Element> links = new Dictionary<EA.Element, EA.Element>();
                    Dictionary<string, InternalElementType> elements = new Dictionary<string, InternalElementType>();
                    bool hasParent = false;
                    
                    // An element counts as a root only if no Aggregation has it as client. If Pump
                    // is aggregated into Plant (client Pump, supplier Plant), Pump is skipped here
                    // and exported under Plant instead.
                    foreach (EA.Connector con in diagramElement.Connectors)
                    {
                        if (con.Type == "Aggregation" && con.ClientID == diagramElement.ElementID)
                        {
                            hasParent = true;
                        }
                    }

                    if (!hasParent)
                    {
                        
                        SystemUnitClassType unit = profile.New_SystemUnitClass(diagramElement.Name);
                        // StereotypeEx, not Type, names the role class in this export.
                        unit.New_SupportedRoleClass(diagramElement.StereotypeEx, true);
                        exportChildren(diagramElement, unit, ref links, ref elements);
                        foreach (KeyValuePair<EA.Element, EA.Element> entry in links)
                        {
                        }
                    }

                }
                
                // Saves over the file that was loaded, with the new library included.
                aml.SaveToFile(saveFile.FileName, true);

                MessageBox.Show("AML System Unit Class Exported");
            }
        }

        private void exportChildren(EA.Element element, SystemUnitClassType unit, ref Dictionary<EA.Element, EA.Element> links, ref Dictionary<string, InternalElementType> elements)
        {

            foreach (EA.Connector con in element.Connectors)
            {
                if (con.Type == "Connector")
                {
                    EA.Element client = repo.GetElementByID(con.ClientID);
                    EA.Element supplier = repo.GetElementByID(con.SupplierID);
                    // The indexer overwrites, so a later Connector with the same client replaces
                    // the supplier stored earlier.
                    links[client] = supplier;
                }
                // Only Aggregations where this element is the supplier lead to parts; the client
                // end is the part.
                if (con.Type == "Aggregation" && con.SupplierID == element.ElementID)
                {
                    EA.Element client = repo.GetElementByID(con.ClientID);
                    
                    InternalElementType child =  unit.New_InternalElement(client.Name, true);
                    
                    

                    child.New_SupportedRoleClass(client.StereotypeEx, true);

                    // The first internal element with a given name is kept in the map; later ones
                    // with that name are still created but not recorded.
                    if (!elements.ContainsKey(client.Name))
                    {
                        elements.Add(client.Name, child);
                    }
                    // Recurses through the InternalElementType overload, so parts of parts nest
                    // one level deeper each time.
                    exportChildren(client, child, ref links, ref elements);
                }
            }
        }

        /// <summary>
        /// Same walk for nested internal elements, which are system unit classes themselves.
        /// </summary>
        private void exportChildren(EA.Element element, InternalElementType unit, ref Dictionary<EA.Element, EA.Element> links, ref Dictionary<string, InternalElementType> elements)
        {

            foreach (EA.Connector con in element.Connectors)
            {
                if (con.Type == "Connector")
                {
                    EA.Element client = repo.GetElementByID(con.ClientID);
                    EA.Element supplier = repo.GetElementByID(con.SupplierID);
                    links[client] = supplier;
                }
                if (con.Type == "Aggregation" && con.SupplierID == element.ElementID)
                {
                    EA.Element client = repo.GetElementByID(con.ClientID);

                    // Same steps as the SystemUnitClassType overload, except that parts are nested
                    // under an internal element.
                    InternalElementType child = unit.New_InternalElement(client.Name,true);


                    child.New_SupportedRoleClass(client.StereotypeEx, true);

                    if (!elements.ContainsKey(client.Name))
                    {
                        elements.Add(client.Name, child);
                    }
                    // Each level calls this overload again, so the depth of nesting follows the
                    // depth of the aggregation chain.
                    exportChildren(client, child, ref links, ref elements);
                }
            }
        }
    }
}
