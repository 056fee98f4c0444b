/*
 * Creates a chain of nested layer packages under an entry package from a list of UI row groups,
 * and pre-fills those rows with default or template names. Each enabled, checked row adds a
 * package whose stereotype is the add-in short name, the DSL separator and the row's level text.
 * That package gets an "Interoperability" child holding one view package per viewpoint and,
 * optionally, a PPR package with a diagram, and it then becomes the parent for the next row. The
 * order of the group list therefore sets the nesting order.
 */
using RAMIToolbox.Logic;
using RAMIToolbox.Model;
using RAMIToolbox.Properties;
using System.Collections.Generic;
using System.Windows.Forms;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Model;

namespace RAMIToolbox.Functions.Create_Model_Structure
{
    internal static class CreateModelStructureLogic
    {

        /// <summary>
        /// Returns false only when there is no entry package. It returns true even when nothing was
        /// created, after telling the user.
        /// </summary>
        internal static bool HandleCreateModelStructure(IToolboxInfo Toolbox, EA.Repository repository, 
            PackageProxy entryPackage, List<RAMILevelGroup> ramiLevelGroups, bool includePPR)
        {
            if (entryPackage == null)
            {
                MessageBox.Show(Resources.MessageCreateModelStructureBadEntry,
                    Resources.CaptionCreateModelStructure, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }


            bool actions = false;
            // begin result plan at the current package
            var currentPackage = entryPackage;
            // iterate over ramiLevelGroups
            for (int i = 0; i < ramiLevelGroups.Count; i++)
            {
                // Skipped rows do not advance currentPackage, so the next created level nests
                // under the last one created. Example: with rows A, B and C and B unchecked, the
                // result is entry/A/C.
                RAMILevelGroup aPair = ramiLevelGroups[i];

                // check enabled
                if (!aPair.CheckBoxCreatePackage.Enabled)
                    continue;

                // check checkbox
                if (!aPair.CheckBoxCreatePackage.Checked)
                    continue;

                // determine the name of the current layer package
                string packageName = "";

                // if the textbox is empty, use the standard long name, or the level text if none exists
                if (aPair.TextBoxPackageName.Text != "") packageName = aPair.TextBoxPackageName.Text;
                else if (!RAMIConstants.RAMIHierarchyLevelsLongNames.TryGetValue(aPair.LevelText, out packageName)) packageName = aPair.LevelText;

                // apply stereotype
                EA.Package levelPackage = currentPackage.Packages.AddNew(packageName, EA.ObjectType.otPackage.ToString());
                // The package is written once before its stereotype is set and written again. The
                // parent's collection is then refreshed so it lists the new child.
                levelPackage.Update();
                levelPackage.StereotypeEx = Toolbox.AddinShortName + Resources.DslNamespaceSeparator + aPair.LevelText;
                levelPackage.Update();
                currentPackage.Packages.Refresh();

                // create interoperability layer package
                EA.Package interopLayer = levelPackage.Packages.AddNew("Interoperability", EA.ObjectType.otPackage.ToString());
                interopLayer.Update();
                interopLayer.StereotypeEx = Toolbox.AddinShortName + Resources.DslNamespaceSeparator + "Interop Layers";
                interopLayer.Update();
                levelPackage.Packages.Refresh();

                // create view packages
                for (int j = 0; j < RAMIConstants.RAMIViewpoints.Length; j++)
                {
                    // TreePos j + 1 orders the view packages as listed in RAMIViewpoints, starting
                    // at 1.
                    var viewPackage = ModelElementLogic.SelectOrCreatePackage(interopLayer, RAMIConstants.RAMIViewpoints[j], "view");
                    viewPackage.TreePos = j + 1;
                    viewPackage.Update();
                    interopLayer.Packages.Refresh();
                }

                // optional: create package and diagram for ppr input module specification chart
                if (includePPR)
                {
                    // The PPR package gets no TreePos, unlike the viewpoint packages.
                    var pprPackage = ModelElementLogic.SelectOrCreatePackage(interopLayer, "PPR", "view");
                    pprPackage.Update();
                    interopLayer.Packages.Refresh();

                    // The diagram type is given as "RAMI Diagrams::RAMI PPR".
                    EA.Diagram pprDiagram = pprPackage.Diagrams.AddNew("PPR", "RAMI Diagrams::RAMI PPR");
                    pprDiagram.Update();
                }

                // update changes in Model Browser
                repository.RefreshModelView(currentPackage.PackageID);
                
                // new current package becomes previous level package
                currentPackage = new PackageProxy(repository, levelPackage);

                // Set only when at least one level package was created.
                actions = true;
            }

            // if empty operation, show error
            if (!actions)
            {
                MessageBox.Show(Resources.MessageCreateModelStructureNoActions,
                    Resources.CaptionCreateModelStructure, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return true;
        }

        /// <summary>
        /// Without templateNames, each row gets the long name for its level text, or the level text
        /// itself. With templateNames, entry j goes to row j, so the list must hold at least as
        /// many entries as there are rows or indexing throws. Every row is checked and its textbox
        /// enabled.
        /// </summary>
        public static void HandleFillInModelTemplate(ref List<RAMILevelGroup> RAMILevelGroups, List<string> templateNames = null)
        {
            List<string> replacedValues;
            if (templateNames == null)
            {
                replacedValues = new List<string>();
                foreach (RAMILevelGroup rg in RAMILevelGroups)
                {
                    string replacedValue;
                    if (!RAMIConstants.RAMIHierarchyLevelsLongNames.TryGetValue(rg.LevelText, out replacedValue)) replacedValue = rg.LevelText;
                    replacedValues.Add(replacedValue);
                }
            }
            else
            {
                replacedValues = templateNames;
            }

            for (int j = 0; j < RAMILevelGroups.Count; j++)
            {
                RAMILevelGroups[j].CheckBoxCreatePackage.Checked = true;
                RAMILevelGroups[j].TextBoxPackageName.Enabled = true;
                RAMILevelGroups[j].TextBoxPackageName.Text = replacedValues[j];
            }
        }
    }
}
