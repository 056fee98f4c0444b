/*
 * Bundles a hierarchy level name with its checkbox, combo box and a string-keyed package
 * dictionary. The constructor stores the given references as they are, without checks.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace RAMIToolbox.Functions.ProjectCreation
{
    public class HierarchyItem
    {
        public string Name;
        public CheckBox CheckBox;
        public ComboBox ComboBox;
        public Dictionary<string, EA.Package> Packages;

        public HierarchyItem(string name, CheckBox checkBox, ComboBox comboBox, Dictionary<string, EA.Package> packages)
        {
            Name = name;
            CheckBox = checkBox;
            ComboBox = comboBox;
            Packages = packages;
        }
    }
}
