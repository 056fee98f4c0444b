/*
 * Lets the user pick an entry package in an EA repository and choose which hierarchy levels to
 * create below it, each with a package name. The constructor builds the level groups from the
 * designer controls first. It then takes the tree-selected package as entry only if its stereotype
 * is in RAMIConstants.RAMIPackageStereotypes, and refreshes the path text and the row enablement.
 * updateRAMILevelItems reads the text that updateCurrentPath writes, so they must run in that
 * order. OK passes the entry package, the groups and the PPR flag to CreateModelStructureLogic.
 */
using EA;
using RAMIToolbox.Functions.Create_Model_Structure;
using RAMIToolbox.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Model;

namespace RAMIToolbox.BaseGUI
{
    public partial class CreateModelStructureForm : Form
    {
        #region Private Fields

        private Repository _repository;

        private IToolboxInfo _toolbox;

        private PackageProxy _entryPackage;

        private Logger _logger
        {
            get { return _toolbox.Logger; }
        }

        /// <summary>
        /// Seven groups, in list order CW to PR; updateRAMILevelItems enables rows by their index
        /// in this list.
        /// </summary>
        private List<RAMILevelGroup> RAMILevelGroups;

        #endregion

        #region Constructors

        public CreateModelStructureForm(Repository repository, IToolboxInfo toolbox)
        {
            // createRAMILevelGroups needs the controls InitializeComponent creates, and must run
            // before updateRAMILevelItems iterates the list.
            InitializeComponent();
            createRAMILevelGroups();

            _repository = repository;
            _toolbox = toolbox;

            Package currentPackage = repository.GetTreeSelectedPackage();
            PackageProxy currentPackageProxy = currentPackage != null ? new PackageProxy(repository, currentPackage) : null;
            // Any other stereotype leaves _entryPackage null, so every row is disabled unless the
            // path text is exactly "RAMI 4.0/".
            if (currentPackageProxy != null && RAMIConstants.RAMIPackageStereotypes.Contains(currentPackageProxy.StereotypeEx))
                _entryPackage = currentPackageProxy;
            updateCurrentPath();
            updateRAMILevelItems();

            // The template button is hidden and disabled, though its Click handler stays wired.
            btnTemplateValues.Visible = false;
            btnTemplateValues.Enabled = false;
        }
        #endregion

        #region UI Events
        private void btnChoosePath_Click(object sender, EventArgs e)
        {
            Package currentPackage = _entryPackage != null ? _entryPackage.Package : null;
            PackageProxy newPackageProxy = currentPackage != null ? new PackageProxy(_repository, currentPackage) : null;
            // newPackageProxy is passed by ref, so the dialog can replace it with the user's
            // choice.
            ChoosePathForm choosePathForm = new ChoosePathForm(_repository, _toolbox, currentPackage, ref newPackageProxy, false);
            DialogResult dialogResult = DialogResult.None;
            try
            {
                dialogResult = choosePathForm.ShowDialog();
            }
            catch (ObjectDisposedException) { }
            choosePathForm.Dispose();
            // Only OK with a non-null proxy replaces the entry; on cancel the previous entry is
            // kept but the display is still refreshed.
            if (dialogResult != DialogResult.None && dialogResult == DialogResult.OK && newPackageProxy != null)
            {
                _entryPackage = newPackageProxy;
            }
            updateCurrentPath();
            updateRAMILevelItems();
        }

        private void chbCW_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxes_CheckedChanged(sender, e);
        }

        private void chbEN_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxes_CheckedChanged(sender, e);
        }

        private void chbWU_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxes_CheckedChanged(sender, e);
        }

        private void chbWS_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxes_CheckedChanged(sender, e);
        }

        private void chbCD_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxes_CheckedChanged(sender, e);
        }

        private void chbDE_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxes_CheckedChanged(sender, e);
        }

        private void chbPR_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxes_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Every row is recomputed whatever the sender: a name box is enabled only when its
        /// checkbox is both enabled and checked.
        /// </summary>
        private void checkBoxes_CheckedChanged(object sender, EventArgs e)
        {
            foreach (RAMILevelGroup group in RAMILevelGroups)
            {
                group.TextBoxPackageName.Enabled = group.CheckBoxCreatePackage.Enabled && group.CheckBoxCreatePackage.Checked;
            }
        }

        private void btnTemplateValues_Click(object sender, EventArgs e)
        {
            CreateModelStructureLogic.HandleFillInModelTemplate(ref RAMILevelGroups, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // The PPR flag is true only when its checkbox is both enabled and checked.
            CreateModelStructureLogic.HandleCreateModelStructure(_toolbox, _repository, _entryPackage, RAMILevelGroups, chbIncludePPR.Enabled && chbIncludePPR.Checked);
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        #region Methods

        private void updateCurrentPath()
        {
            string text = "";
            // The path string comes back through the out parameter; text stays as returned by
            // GetModelPathString.
            Functions.Choose_Path.ChoosePathLogic.GetModelPathString(_repository, _entryPackage, out text);
            texbShowCurrentPath.Text = text;
        }

        private void updateRAMILevelItems()
        {
            int i;
            // i is the first row index allowed to create a package: a stereotype at index k in
            // RAMIPackageStereotypes gives i = k + 1, e.g. k = 0 gives i = 1, so the CW row is
            // disabled and EN to PR are enabled.
            if (_entryPackage != null && RAMIConstants.RAMIPackageStereotypes.Contains(_entryPackage.StereotypeEx))
            {
                i = Array.IndexOf(RAMIConstants.RAMIPackageStereotypes, _entryPackage.StereotypeEx) + 1;
            }
            else if (texbShowCurrentPath.Text == "RAMI 4.0/")
            {
                i = 0;
            }
            else
            {
                // Any other entry disables every row, checkboxes and name boxes alike.
                foreach (RAMILevelGroup group in RAMILevelGroups)
                {
                    group.CheckBoxCreatePackage.Enabled = false;
                    group.TextBoxPackageName.Enabled = false;
                }
                return;
            }

            for (int j = 0; j < RAMILevelGroups.Count; j++)
            {
                RAMILevelGroup group = RAMILevelGroups[j];
                if (j >= i)
                {
                    group.CheckBoxCreatePackage.Enabled = true;
                    // A re-enabled row keeps its checked state, so its name box becomes editable
                    // again if it was checked.
                    group.TextBoxPackageName.Enabled = group.CheckBoxCreatePackage.Checked;
                }
                else
                {
                    group.CheckBoxCreatePackage.Enabled = false;
                    group.TextBoxPackageName.Enabled = false;
                }
            }
        }

        private void createRAMILevelGroups()
        {
            // The list order fixes each row's index, so reordering these entries shifts which rows
            // updateRAMILevelItems enables for a given entry stereotype.
            RAMILevelGroups = new List<RAMILevelGroup>
            {
                new RAMILevelGroup("CW", chbCW, texbCW, lblTextCW),
                new RAMILevelGroup("EN", chbEN, texbEN, lblTextEN),
                new RAMILevelGroup("WU", chbWU, texbWU, lblTextWU),
                new RAMILevelGroup("WS", chbWS, texbWS, lblTextWS),
                new RAMILevelGroup("CD", chbCD, texbCD, lblTextCD),
                new RAMILevelGroup("DE", chbDE, texbDE, lblTextDE),
                new RAMILevelGroup("PR", chbPR, texbPR, lblTextPR)
            };
        }
        #endregion
    }
}
