/*
 * Runs a dialog where the user picks how deep a "RAMI 4.0" package hierarchy to build, from the CW
 * level down to PR, and a folder name for each level. The constructor finds the root package,
 * builds the package tree and the flat folder list, sorts folders by stereotype into one
 * dictionary per level, and fills the combo boxes from those dictionaries. The check-box handlers
 * keep the checked levels a contiguous run starting at CW, and every change ends in updateView,
 * which refreshes the OK button and the combo boxes. OK finds or creates the root model, has
 * ProjectFactory create nested packages down to the deepest checked level, then gathers GUIDs from
 * the "LevelSettings" add-in setting and passes them to the step-through dockable.
 */
namespace RAMIToolbox.Functions.ProjectCreation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using EA;
    using RAMIToolbox.Logic;
    using RAMIToolbox.Model;
    using RAMIToolbox.Properties;
    using Toolbox.Core.Helpers;
    using Toolbox.Core.Interfaces;
    using static RAMIToolbox.Model.RAMIConstants;

    /// <summary>
    /// Presents the user with a selection of model spaces to create given the current package selected in the workspace
    /// </summary>
    public partial class ProjectFactoryForm : Form
    {
        /// <summary>
        /// Assigned by the constructor; Logger reads through it, so Logger is usable only after
        /// that assignment.
        /// </summary>
        public IToolboxInfo Toolbox { get; set; }

        /// <summary>
        /// Assigned by invoker to be repository
        /// </summary>
        public Repository Repository;

        /// <summary>
        /// <see cref="Choose_Path.PackageNode"/> tree with hierarchy of packages
        /// </summary>
        public Choose_Path.PackageNode PackageTree;
        
        /// <summary>
        /// Flat <see cref="List{Choose_Path.PackageNode}"/> of all <see cref="Package"/> s in repository.
        /// </summary>
        public List<Choose_Path.PackageNode> AllFolders;

        /// <summary>
        /// One folder-name-to-package dictionary per RAMIHierarchyLevels name, indexed in the same
        /// order as HierarchyItems; these, not the dictionaries held by each HierarchyItem, are
        /// what the combo boxes display.
        /// </summary>
        private Dictionary<string, Package>[] LevelsComboBoxDicts;
        private Logger Logger { get => Toolbox.Logger; }
        /// <summary>
        /// List of all levels, containing CheckBox, ComboBox, and ComboBoxFoldersDictionary for each of them.
        /// </summary>
        private List<HierarchyItem> HierarchyItems = new List<HierarchyItem>();

        /// <summary>
        /// Each access builds a new array from HierarchyItems in CW, EN, WU, WS, CD, DE, PR order,
        /// and it is empty until initializeHierarchyItems has run.
        /// </summary>
        public CheckBox[] CheckBoxes
        {
            get => HierarchyItems.Select(i => i.CheckBox).ToArray();
        }

        public ComboBox[] ComboBoxes
        {
            get => HierarchyItems.Select(i => i.ComboBox).ToArray();
        }

        /// <summary>
        /// The designer sets every level's check box to checked before attaching the CheckedChanged
        /// handlers, so no cascade or updateView runs during InitializeComponent.
        /// </summary>
        public ProjectFactoryForm(IToolboxInfo toolbox, Repository repository)
        {
            InitializeComponent();
            int nLevels = Enum.GetNames(typeof(RAMIHierarchyLevels)).Length;
            LevelsComboBoxDicts = new Dictionary<string, Package>[nLevels];

            for(int i = 0; i < nLevels; i++)
            {
                LevelsComboBoxDicts[i] = new Dictionary<string, Package>();
            }

            Repository = repository;
            Toolbox = toolbox;
            Package rootPackage = ModelElementLogic.FindRootPackageByName(repository, "RAMI 4.0");
            if (rootPackage == null)
            {
                MessageBox.Show(Resources.MessageCreateModelStructureError
                        .Replace("{RAMIConstants.RootPackageName}", "RAMI 4.0")
                        .Replace("{Resources.CaptionCreateModelStructure}", Resources.CaptionCreateModelStructure),
                        Resources.CaptionCreateModelStructure,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                // Abort lets the caller tell a missing root package apart from a user Cancel.
                // ShowDialog clears the result, so it is set again on Load, which closes the dialog.
                DialogResult = DialogResult.Abort;
                // Returning here leaves HierarchyItems empty and the combo boxes unfilled; the
                // dialog is only meant to close.
                Load += (sender, e) => DialogResult = DialogResult.Abort;
                return;
            }

            initializeHierarchyItems();

            PackageTree = new Choose_Path.PackageNode(rootPackage, null);
            AllFolders = new List<Choose_Path.PackageNode>();

            Cursor.Current = Cursors.WaitCursor;
            // Must run before findFolders, which reads only AllFolders and would find nothing if
            // the list were still empty.
            Choose_Path.PackageNode.BuildPackageTree(repository, ref PackageTree, ref AllFolders);
            // Index i is also used into LevelsComboBoxDicts, so RAMIPackageStereotypes may hold no
            // more entries than the enum has names, and entry i must be the stereotype of level i.
            for (int i = 0; i < RAMIPackageStereotypes.Length; i++)
            {
                findFolders(ref LevelsComboBoxDicts[i], rootPackage, RAMIPackageStereotypes[i]);
            }
            updateComboBoxes();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Unchecking a level clears every level below it, and checking a level (in the other
        /// handlers) checks every level above it, so the checked set is always CW through some
        /// level. Each assignment that changes a value raises that box's own handler, so one click
        /// can run updateView several times.
        /// </summary>
        private void checkBoxCW_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxCW.Checked)
            {
                checkBoxEN.Checked = false;
                checkBoxWU.Checked = false;
                checkBoxWS.Checked = false;
                checkBoxCD.Checked = false;
                checkBoxDE.Checked = false;
                checkBoxPR.Checked = false;
            }
            updateView();
        }

        private void checkBoxEN_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxEN.Checked)
                checkBoxCW.Checked = true;
            else
            {
                checkBoxWU.Checked = false;
                checkBoxWS.Checked = false;
                checkBoxCD.Checked = false;
                checkBoxDE.Checked = false;
                checkBoxPR.Checked = false;
            }
            updateView();
        }

        private void checkBoxWU_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxWU.Checked)
            {
                checkBoxCW.Checked = true;
                checkBoxEN.Checked = true;
            }
            else
            {
                checkBoxWS.Checked = false;
                checkBoxCD.Checked = false;
                checkBoxDE.Checked = false;
                checkBoxPR.Checked = false;
            }
            updateView();
        }

        private void checkBoxWS_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxWS.Checked)
            {
                checkBoxCW.Checked = true;
                checkBoxEN.Checked = true;
                checkBoxWU.Checked = true;
            }
            else
            {
                checkBoxCD.Checked = false;
                checkBoxDE.Checked = false;
                checkBoxPR.Checked = false;
            }
            updateView();
        }

        private void checkBoxCD_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCD.Checked)
            {
                checkBoxCW.Checked = true;
                checkBoxEN.Checked = true;
                checkBoxWU.Checked = true;
                checkBoxWS.Checked = true;
            }
            else
            {
                checkBoxDE.Checked = false;
                checkBoxPR.Checked = false;
            }
            updateView();
        }

        private void checkBoxDE_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDE.Checked)
            {
                checkBoxCW.Checked = true;
                checkBoxEN.Checked = true;
                checkBoxWU.Checked = true;
                checkBoxWS.Checked = true;
                checkBoxCD.Checked = true;
            }
            else
            {
                checkBoxPR.Checked = false;
            }
            updateView();
        }

        private void checkBoxPR_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxPR.Checked)
            {
                checkBoxCW.Checked = true;
                checkBoxEN.Checked = true;
                checkBoxWU.Checked = true;
                checkBoxWS.Checked = true;
                checkBoxCD.Checked = true;
                checkBoxDE.Checked = true;
            }
            updateView();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonSelectAll_Clicked(object sender, EventArgs e)
        {
            foreach (CheckBox cb in CheckBoxes)
            {
                cb.Checked = true;
            }
            buttonOK.Enabled = true;
            updateView();
        }
        /// <summary>
        /// Clearing CW first already clears every lower level through its handler; the later
        /// assignments then change nothing.
        /// </summary>
        private void buttonDeselectAll_Clicked(object sender, EventArgs e)
        {
            foreach (CheckBox cb in CheckBoxes)
            {
                cb.Checked = false;
            }
            buttonOK.Enabled = false;
            updateView();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ProjectFactory projectFactory = new ProjectFactory();
            projectFactory.Toolbox = Toolbox;
            // Reads the model structure before any package is created, since createModelStructure
            // is called on this same factory below.
            projectFactory.readModelStructure();
            Package root = null;
            // Root models are matched by exact name; if several share it, the last one in the
            // collection is used.
            foreach (Package p in Repository.Models)
            {
                if (p.Name == "RAMI 4.0")
                    root = p;
            }
            if (root == null)
            {
                // Update stores the new package in the repository, and Refresh reloads Models so
                // the collection includes it.
                root = Repository.Models.AddNew("RAMI 4.0", EA.ObjectType.otPackage.ToString());
                root.Update();
                Repository.Models.Refresh();
            }

            // The chain tests the deepest level first, so the first checked box found is the
            // deepest selection; with the prefix rule of the handlers that covers every checked
            // level. If none is checked, nothing is created.
            if (checkBoxPR.Checked)
                createModelStructureUpToLevel(root, projectFactory, RAMIHierarchyLevels.PR, checkBoxIncludePPR.Checked);
            else if (checkBoxDE.Checked)
                createModelStructureUpToLevel(root, projectFactory, RAMIHierarchyLevels.DE, checkBoxIncludePPR.Checked);
            else if (checkBoxCD.Checked)
                createModelStructureUpToLevel(root, projectFactory, RAMIHierarchyLevels.CD, checkBoxIncludePPR.Checked);
            else if (checkBoxWS.Checked)
                createModelStructureUpToLevel(root, projectFactory, RAMIHierarchyLevels.WS, checkBoxIncludePPR.Checked);
            else if (checkBoxWU.Checked)
                createModelStructureUpToLevel(root, projectFactory, RAMIHierarchyLevels.WU, checkBoxIncludePPR.Checked);
            else if (checkBoxEN.Checked)
                createModelStructureUpToLevel(root, projectFactory, RAMIHierarchyLevels.EN, checkBoxIncludePPR.Checked);
            else if (checkBoxCW.Checked)
                createModelStructureUpToLevel(root, projectFactory, RAMIHierarchyLevels.CW, checkBoxIncludePPR.Checked);

            List<String> LevelGuids = new List<string>();

            // The setting is split into entries on ';' and each entry into name and GUID on '='.
            // An entry without '=' (including the single empty entry from an empty setting) throws
            // on pair[1], and that throw, like a failed lookup, is swallowed so only that entry is
            // skipped.
            String[] levels = Toolbox.AddIn.GetAddInSetting("LevelSettings", "").Split(';');

            foreach (string level in levels)
            {
                string[] pair = level.Split('=');
                try
                {
                    if (pair[1] != "null")
                    {
                        Package model = Repository.GetPackageByGuid(pair[1]);
                        // Only the first child package stereotyped "Interop Layers" is searched,
                        // using the model's own stereotype, and its results are appended to
                        // LevelGuids.
                        foreach (Package element in model.Packages)
                        {
                            if (element.StereotypeEx == "Interop Layers")
                            {
                                ModelElementLogic.findPackagebyStereotype(ref LevelGuids, element, model.StereotypeEx, "");
                                break;
                            }
                        }
                    }
                }
                catch (Exception) {}
            }
            // The config file name comes from the "StepThroughSPESConfig" setting and is resolved
            // against the add-in's assembly directory; Path.Combine returns a rooted setting
            // unchanged.
            Toolbox.AddIn.Core.UpdateStepThroughDockable(System.IO.Path.Combine(Toolbox.Info.AssemblyDirectory, Toolbox.AddIn.GetAddInSetting("StepThroughSPESConfig", @"RAMIStepThroughSPES.xml")), LevelGuids);

            Close();
        }

        /// <summary>
        /// Order: OK button state, then the lookup of selected folders, then combo contents, then
        /// which combo boxes are enabled.
        /// </summary>
        private void updateView()
        {
            handleOKButtonState();
            updateLevelsComboBoxDicts();
            updateComboBoxes();
            handleComboBoxesStates();
        }

        private void handleOKButtonState()
        {
            // Because checked levels always start at CW, this is false exactly when CW is
            // unchecked.
            if (!checkBoxCW.Checked && !checkBoxEN.Checked && !checkBoxWU.Checked && !checkBoxWS.Checked && !checkBoxCD.Checked && !checkBoxDE.Checked && !checkBoxPR.Checked)
            {
                buttonOK.Enabled = false;
            }
            else
            {
                buttonOK.Enabled = true;
            }
        }

        /// <summary>
        /// Looks up the folders selected for each checked level.
        /// Called by updateView()
        /// </summary>
        private void updateLevelsComboBoxDicts()
        {
            // A slot per hierarchy level; levels whose box is unchecked get null.
            Choose_Path.PackageNode[] lastSelectedPackageOnLevel = new Choose_Path.PackageNode[Enum.GetNames(typeof(RAMIHierarchyLevels)).Length];
            for (int lvlNumber = 0; lvlNumber < lastSelectedPackageOnLevel.Length; lvlNumber++)
            {
                if (!CheckBoxes[lvlNumber].Checked || CheckBoxes[lvlNumber].Text == "")
                {
                    lastSelectedPackageOnLevel[lvlNumber] = null;
                    continue;
                }
                // Matching against the combo text is exact and case-sensitive; when several
                // folders share the name, the first in AllFolders order is taken.
                Choose_Path.PackageNode[] foundFolders = AllFolders.Where(n => n.Name == ComboBoxes[lvlNumber].Text).ToArray();
                if (foundFolders.Length != 0)
                {
                    var foundFolder = foundFolders[0];
                    continue;
                }
            }
        }

        /// <summary>
        /// Updates the contents of comboBoxes.
        /// Called by updateView()
        /// </summary>
        private void updateComboBoxes()
        {
            // ComboBoxes[i] is paired with LevelsComboBoxDicts[i], so both must follow the same
            // level order; ComboBoxes builds a fresh array on each access in this loop.
            for (int i = 0; i < ComboBoxes.Length; i++)
            {
                // Items are rebuilt from scratch on every updateView so no stale entries remain.
                ComboBoxes[i].Items.Clear();
                foreach (KeyValuePair<string, Package> folder in LevelsComboBoxDicts[i])
                {
                    ComboBoxes[i].Items.Add(folder.Key);
                }
            }
        }

        /// <summary>
        /// Handles the state of comboBoxes.
        /// Called by updateView()
        /// </summary>
        private void handleComboBoxesStates()
        {
            foreach (HierarchyItem h in HierarchyItems)
            {
                // A level's folder can be chosen only while its check box is checked.
                h.ComboBox.Enabled = h.CheckBox.Checked;
            }
        }

        /// <summary>
        /// The order of these calls sets the index of each level used by CheckBoxes, ComboBoxes,
        /// LevelsComboBoxDicts and createModelStructureUpToLevel.
        /// </summary>
        private void initializeHierarchyItems()
        {
            HierarchyItems.Add(new HierarchyItem("CW", checkBoxCW, comboBoxCW, new Dictionary<string, Package>()));
            HierarchyItems.Add(new HierarchyItem("EN", checkBoxEN, comboBoxEN, new Dictionary<string, Package>()));
            HierarchyItems.Add(new HierarchyItem("WU", checkBoxWU, comboBoxWU, new Dictionary<string, Package>()));
            HierarchyItems.Add(new HierarchyItem("WS", checkBoxWS, comboBoxWS, new Dictionary<string, Package>()));
            HierarchyItems.Add(new HierarchyItem("CD", checkBoxCD, comboBoxCD, new Dictionary<string, Package>()));
            HierarchyItems.Add(new HierarchyItem("DE", checkBoxDE, comboBoxDE, new Dictionary<string, Package>()));
            HierarchyItems.Add(new HierarchyItem("PR", checkBoxPR, comboBoxPR, new Dictionary<string, Package>()));
        }

        private void findFolders(ref Dictionary<String, Package> folders, Package selectedElement, string stereotype)
        {
            // Filters the whole flat folder list by exact stereotype match, regardless of where
            // the folder sits in the tree.
            foreach (Choose_Path.PackageNode folderNode in AllFolders.Where(f => f.Stereotype == stereotype).ToArray())
            {
                // Folders with this stereotype that share a name are listed once.
                folders[folderNode.Name] = folderNode.Self;
            }
        }

        /// <summary>
        /// Creates one package per level for indices below the enum's integer value of upToLevel;
        /// each createModelStructure call returns the package that becomes the parent of the next,
        /// so EN nests in CW, WU in EN, and so on below root.
        /// </summary>
        private void createModelStructureUpToLevel(Package root, ProjectFactory projectFactory, RAMIHierarchyLevels upToLevel, bool checkBoxIncludePPRIsChecked)
        {
            string[] hierarchyLevelNames = Enum.GetNames(typeof(RAMIHierarchyLevels));
            Package parentPackage = root;
            for (int i = 0; i < (int)upToLevel; i++)
            {
                // ComboBoxes[i].Text and hierarchyLevelNames[i] are paired by index, so the enum's
                // name order must match the HierarchyItems order; the text may be empty if nothing
                // was chosen.
                parentPackage = projectFactory.createModelStructure(parentPackage, ComboBoxes[i].Text, hierarchyLevelNames[i], checkBoxIncludePPR.Checked);
            }
        }
    }
}
