using System;
using System.Linq;
using System.Windows.Forms;
using RAMIToolbox.Model;

namespace RAMIToolbox.BaseGUI
{
    /// <summary>
    /// Lets the user choose the matrix type a diagram is divided into.
    /// </summary>
    public partial class SelectMatrixForm : Form
    {
        /// <summary>
        /// The chosen matrix type; empty until OK is clicked.
        /// </summary>
        public string MatrixType { get; private set; } = "";

        #region Constructors

        public SelectMatrixForm()
        {
            InitializeComponent();

            lsbMatrixTypes.Items.AddRange(RAMIConstants.RAMIMatrixTypeClearNames.Values.ToArray());
            lsbMatrixTypes.SelectedIndex = 0;
        }
        #endregion

        #region UI Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            MatrixType = RAMIConstants.RAMIMatrixTypeClearNames.ElementAt(lsbMatrixTypes.SelectedIndex).Key;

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
