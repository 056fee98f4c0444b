using EA;
using RAMIToolbox.Functions.Choose_Path;
using RAMIToolbox.Helpers;
using RAMIToolbox.Model;
using RAMIToolbox.Properties;
using System;
using System.Windows.Forms;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Model;

namespace RAMIToolbox.BaseGUI
{
    /// <summary>
    /// Shows the RAMI 4.0 tree (the root and its nested level packages) and lets the user choose
    /// one package of it. The choice goes back through the proxy handed over in the constructor.
    /// </summary>
    public partial class ChoosePathForm : Form
    {
        #region Private Fields

        private Repository _repository;

        private PackageProxy _chosenPackage;

        private bool _levelRequired;

        private PackageNode RAMIPackageTree;

        #endregion

        #region Constructors

        /// <param name="repository">EA current session</param>
        /// <param name="toolbox">The add-in</param>
        /// <param name="currentPackage">Preselected in the tree when it is part of it; may be null</param>
        /// <param name="chosenPackage">Set to a proxy that stands for the chosen package once OK is
        /// clicked, and for none before</param>
        /// <param name="levelRequired">True if only a level package may be chosen, false if the
        /// root may be chosen as well</param>
        public ChoosePathForm(Repository repository, IToolboxInfo toolbox, Package currentPackage, ref PackageProxy chosenPackage, bool levelRequired)
        {
            InitializeComponent();

            _repository = repository;
            _levelRequired = levelRequired;

            Package rootPackage = ChoosePathLogic.FindOrCreateRootPackage(repository);
            if (rootPackage == null)
            {
                MessageBox.Show(Resources.MessageChoosePathRootMissing.Replace("{RAMIConstants.RootPackageName}", "RAMI 4.0"),
                    Resources.CaptionChoosePath, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Closing before the form is shown disposes it, so the caller's ShowDialog throws
                // ObjectDisposedException and the caller stops.
                Close();
                return;
            }

            // The ref parameter can only be written here, so the caller gets a proxy that stands
            // for no package until OK points it at the chosen one.
            _chosenPackage = new PackageProxy(repository, null);
            chosenPackage = _chosenPackage;

            // Only level packages are shown below the root; a level nested in a non-level package
            // is left out with it.
            RAMIPackageTree = new PackageNode(rootPackage, null);
            PackageNode.BuildPackageTree(repository, ref RAMIPackageTree, null, RAMIConstants.RAMIPackageStereotypes);
            ChoosePathLogic.InitializeTreeView(RAMIPackageTree, trvPackages);
            trvPackages.ExpandAll();

            if (currentPackage == null || !ChoosePathLogic.TrySelectPackage(trvPackages, new PackageProxy(repository, currentPackage)))
                trvPackages.SelectedNode = trvPackages.Nodes[0];
            updateSelection();
        }
        #endregion

        #region UI Events

        private void trvPackages_AfterSelect(object sender, TreeViewEventArgs e)
        {
            updateSelection();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _chosenPackage.Package = (trvPackages.SelectedNode.Tag as PackageNode).Self;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shows the path of the selected node and allows OK only for a node that may be chosen.
        /// </summary>
        private void updateSelection()
        {
            PackageNode node = trvPackages.SelectedNode?.Tag as PackageNode;
            if (node == null || node.Self == null)
            {
                texbSelectedPath.Text = "";
                btnOK.Enabled = false;
                return;
            }

            string path;
            ChoosePathLogic.GetModelPathString(_repository, new PackageProxy(_repository, node.Self), out path);
            texbSelectedPath.Text = path.ShortenPathString(60);
            btnOK.Enabled = !_levelRequired || node.IsRAMIPackage;
        }
        #endregion
    }
}
