/*
 * Holds one hierarchy level's text with the checkbox, name textbox and label of its row.
 * CreateModelStructureLogic reads the checkbox state and typed name, and looks up long names by
 * LevelText.
 */
using System.Windows.Forms;

namespace RAMIToolbox.Functions.Create_Model_Structure
{
    internal class RAMILevelGroup
    {
        public string LevelText;
        public CheckBox CheckBoxCreatePackage;
        public TextBox TextBoxPackageName;
        public Label LabelHierarchicalLevel;

        public RAMILevelGroup(string levelText, CheckBox checkBoxCreatePackage, TextBox textBoxPackageName,
            Label labelHierarchicalLevel)
        {
            LevelText = levelText;
            CheckBoxCreatePackage = checkBoxCreatePackage;
            TextBoxPackageName = textBoxPackageName;
            LabelHierarchicalLevel = labelHierarchicalLevel;
        }
    }
}
