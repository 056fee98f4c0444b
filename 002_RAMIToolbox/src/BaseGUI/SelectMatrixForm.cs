using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RAMIToolbox.BaseGUI
{
    /// <summary>
    /// Lets the user choose the matrix type a diagram is divided into.
    /// </summary>
    public partial class SelectMatrixForm : Form
    {
        /// <summary>
        /// The matrix types of the six layers with their clear names, in layer order; the same
        /// types as the step-through's GenerateProperLayer parameters 1 to 6.
        /// </summary>
        private static readonly Dictionary<string, string> MatrixTypes = new Dictionary<string, string>
        {
            { "RAMIBusinessLayerMatrix", "Business Layer Matrix" },
            { "RAMIFunctionLayerMatrix", "Function Layer Matrix" },
            { "RAMIInformationLayerMatrix", "Information Layer Matrix" },
            { "RAMICommunicationLayerMatrix", "Communication Layer Matrix" },
            { "RAMIIntegrationLayerMatrix", "Integration Layer Matrix" },
            { "RAMIAssetLayerMatrix", "Asset Layer Matrix" }
        };

        /// <summary>
        /// The chosen matrix type; empty until OK is clicked.
        /// </summary>
        public string MatrixType { get; private set; } = "";

        #region Constructors

        public SelectMatrixForm()
        {
            InitializeComponent();

            lsbMatrixTypes.Items.AddRange(MatrixTypes.Values.ToArray());
            lsbMatrixTypes.SelectedIndex = 0;
        }
        #endregion

        #region UI Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            MatrixType = MatrixTypes.ElementAt(lsbMatrixTypes.SelectedIndex).Key;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
