/*
 * Finds or creates the "RAMI 4.0" root package, builds slash-separated model paths and collects
 * the stereotype-to-GUID chain above a layer package. It also saves and loads a
 * stereotype-to-value map and fills and selects nodes in a WinForms TreeView. Save and load share
 * the "LevelSettings" add-in setting, stored as ";"-joined "stereotype=value" entries, and a
 * missing value is stored and read back as the literal text "null". Each tree node carries its
 * PackageNode in Tag, and TrySelectPackage relies on that when it matches by element GUID.
 */
using RAMIToolbox.Helpers;
using RAMIToolbox.Logic;
using RAMIToolbox.Model;
using RAMIToolbox.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Model;

namespace RAMIToolbox.Functions.Choose_Path
{
    internal class ChoosePathLogic
    {
        /// <summary>
        /// Returns null when no root package exists and the user cancels the prompt, so callers
        /// must handle a null result.
        /// </summary>
        public static EA.Package FindOrCreateRootPackage(EA.Repository repository)
        {
            EA.Package rootPackage = ModelElementLogic.FindRootPackageByName(repository, "RAMI 4.0");
            if (rootPackage == null)
            {
                // The resource text holds the literal placeholder
                // "{RAMIConstants.RootPackageName}", which is replaced by plain string
                // substitution before the dialog is shown.
                if (MessageBox.Show(Resources.MessageChoosePathNewRoot.Replace("{RAMIConstants.RootPackageName}",
                    "RAMI 4.0"), Resources.CaptionChoosePath, 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    rootPackage = ModelElementLogic.CreateRootPackage(repository, "RAMI 4.0");
                }
            }

            return rootPackage;
        }

        /// <summary>
        /// Walks up from currentPackage until it reaches a package named "RAMI 4.0" or one with
        /// ParentID 0, collecting names leaf-first, then writes them in reverse after a fixed "RAMI
        /// 4.0/" prefix. Example: C under B under the root gives the list [C, B] and the result
        /// "RAMI 4.0/B/C". The package where the walk stops is never added, so any other top
        /// package is shown as "RAMI 4.0". A null package yields "".
        /// </summary>
        internal static void GetModelPathString(EA.Repository repository, PackageProxy currentPackage, out string fullPathString)
        {
            fullPathString = "";

            if (currentPackage == null) return;

            // store package path inverse order temporarily
            var tmpListOfPackages = new List<string>();

            // find current model path of selected package
            while (currentPackage.Name != "RAMI 4.0" && currentPackage.ParentID != 0)
            {
                // assign package to parent package
                var parentPackage = new PackageProxy(repository, repository.GetPackageByID(currentPackage.ParentID));

                // store path at temporary list
                tmpListOfPackages.Add(currentPackage.Name);

                // assign current package to parent
                currentPackage = parentPackage;
            }

            // add root package
            fullPathString += "RAMI 4.0" + "/";

            // append the package names in path order
            for (int p = tmpListOfPackages.Count - 1; p >= 0; p--)
            {
                fullPathString += tmpListOfPackages[p];
                // No separator follows the last name, but when the start package is already the
                // stop package the list is empty and the result is "RAMI 4.0/" with a trailing
                // slash.
                if (p > 0) fullPathString += "/";
            }
        }

        /// <summary>
        /// Writes exactly one entry per stereotype in RAMIPackageStereotypes, in that order.
        /// Dictionary keys outside that list are dropped, and absent stereotypes are written as
        /// "=null".
        /// </summary>
        public static void SaveModelpathToFile(Dictionary<string, string> modelpackages, IToolboxCore core)
        {
            List<string> rParameters = new List<string>();

            foreach (string aName in RAMIConstants.RAMIPackageStereotypes)
            {
                string value = "";

                if (modelpackages.TryGetValue(aName, out value))
                {
                    rParameters.Add(aName + "=" + value);
                }
                else rParameters.Add(aName + "=null");
            }

            core.SetAddInSetting("LevelSettings", rParameters.ToArray(), ";");
        }

        /// <summary>
        /// Returns false, with an empty dictionary, when fewer entries are stored than there are
        /// layer stereotypes. Otherwise it returns true even if some entries could not be parsed.
        /// </summary>
        public static bool LoadModelpathFromFile(out Dictionary<string, string> modelpackages, IToolboxCore core)
        {
            modelpackages = new Dictionary<string, string>();
            string[] retVal = core.GetAddInSetting("LevelSettings", "", ";");

            // hat nicht alle Schichten, deshalb unzulässig.
            if (retVal.Length < RAMIConstants.RAMIPackageStereotypes.Length) return false;

            foreach (string levelPackage in retVal)
            {
                try
                {
                    // An entry without "=" throws on index [1], and a repeated stereotype throws
                    // on Add; the empty catch skips both, so the first occurrence wins. Text after
                    // a second "=" is lost.
                    string levelstereotype = levelPackage.Split('=')[0].Trim();
                    string modelpath = levelPackage.Split('=')[1].Trim();
                    if (modelpath != "null") modelpackages.Add(levelstereotype, modelpath);
                }
                catch (Exception) { }
            }

            return true;
        }

        /// <summary>
        /// Returns false with an empty map when the package itself is not a layer. Otherwise it
        /// maps each layer stereotype, from the package upward, to its package GUID, stopping at
        /// the first ancestor that is not a layer.
        /// </summary>
        public static bool GetRAMIPathFromPackage(EA.Repository repository, EA.IDualPackage package,
           out Dictionary<string, string> modelpackages)
        {
            modelpackages = new Dictionary<string, string>();

            // fail, if element is not a RAMI layer
            if (!RAMIConstants.RAMIPackageStereotypes.Contains(package.StereotypeEx))
                return false;

            EA.IDualPackage currentPackage = package;
            // The walk ends at the first package without a RAMI stereotype or at a package
            // without a parent.
            while (currentPackage != null)
            {
                if (!RAMIConstants.RAMIPackageStereotypes.Contains(currentPackage.StereotypeEx))
                {
                    break;
                }

                // Add throws if two packages in the chain carry the same stereotype.
                modelpackages.Add(currentPackage.StereotypeEx, currentPackage.PackageGUID);
                currentPackage = currentPackage.ParentID != 0 ? repository.GetPackageByID(currentPackage.ParentID) : null;
            }

            return true;
        }

        internal static void InitializeTreeView(PackageNode RAMIPackageTree, TreeView trv)
        {
            // The level-order result is not used here.
            RAMIPackageTree.GetLevelOrder();
            trv.BeginUpdate();
            // The root is wrapped in a one-item list so that BuildTreeView adds it as the single
            // top node. The build sits between BeginUpdate and EndUpdate so the control repaints
            // once.
            List<PackageNode> childNodes = new List<PackageNode>() { RAMIPackageTree };
            BuildTreeView(trv.Nodes, childNodes);
            trv.EndUpdate();
        }

        internal static bool TrySelectPackage(TreeView trv, PackageProxy packageToSelect)
        {
            // get all nodes
            List<TreeNode> allnodes = WinFormsUtilities.GetAllNodesNonRecursive(trv);
            try
            {
                // Nodes whose PackageNode has no package element are skipped. A null
                // packageToSelect, or a Tag that is not a PackageNode, throws and is caught,
                // giving false. When several nodes match, the first is selected.
                List<TreeNode> selectedNode = (allnodes.Where(n => (n.Tag as PackageNode).Self.Element != null && (n.Tag as PackageNode).Self.Element.ElementGUID == packageToSelect.Element.ElementGUID)).ToList();

                if (selectedNode.Any())
                {
                    trv.SelectedNode = selectedNode[0];
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Depth-first recursion. Each label is "&lt;&lt;stereotype&gt;&gt; name" when a stereotype
        /// is set, otherwise just the name.
        /// </summary>
        private static void BuildTreeView(TreeNodeCollection Parent,
            List<PackageNode> Nodes)
        {
            foreach (PackageNode node in Nodes)
            {
                string nodename = "";
                if (!string.IsNullOrEmpty(node.Stereotype))
                {
                    nodename = "<<" + node.Stereotype + ">> " + node.Name;
                }
                else { nodename = node.Name; }
                TreeNode newnode = Parent.Add(nodename);
                newnode.Tag = node;
                if (node.Children.Count > 0) { BuildTreeView(newnode.Nodes, node.Children); }
            }
        }
    }
}
