using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RAMIToolbox.BaseGUI
{
    /// <summary>
    /// Lets the user pick one AML class or attribute type for an element. The choice is kept in
    /// the element's Alias, where the metamodel export reads it as the AML base class or type.
    /// </summary>
    public partial class ChooseValuefromListForm : Form
    {
        #region Private Fields

        private EA.Element _element;

        #endregion

        #region Constructors

        /// <param name="values">The AML classes or types to offer</param>
        /// <param name="element">The element that keeps the choice in its Alias</param>
        /// <param name="topMost">True when no host window owns the dialog, e.g. when it is opened
        /// from a host event, so it stays in front of the host</param>
        public ChooseValuefromListForm(List<string> values, EA.Element element, bool topMost = false)
        {
            InitializeComponent();

            _element = element;
            TopMost = topMost;
            Text = "Choose AML Type of '" + element.Name + "'";

            lsbValues.Items.AddRange(values.ToArray());
            // The current alias is preselected; an element without a known alias starts at the
            // first value.
            lsbValues.SelectedIndex = Math.Max(values.IndexOf(element.Alias), 0);
        }
        #endregion

        #region UI Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            _element.Alias = (string)lsbValues.SelectedItem;
            _element.Update();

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
