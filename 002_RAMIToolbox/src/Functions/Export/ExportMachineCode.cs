/*
 * Reads a fixed list of tagged-value names from class elements with stereotype "block" and writes
 * them as a single CSV line to a file the user picks. There is one field per name, in list order.
 * The whole export runs inside the constructor.
 */
using EA;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Toolbox.Core.Logic;

namespace RAMIToolbox.Functions.Export
{
    class ExportMachineCode
    {
        private List<string> taggedValues;
        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repository"></param>
        public ExportMachineCode(Repository repository)
        {
            // The list order is the column order, and each name yields exactly one field.
            taggedValues = new List<string>() { "Präfix", "Vorbehandlung", "Anlage", "Vorreinigungsgeschwindigkeit", "# Durchläufe", "Endverstärkungsgeschwindigkeit", "Stromdichte vorwärts", "Stromdichte rückwärts", "Pulsparameter", "Stromdichte vorwärts 2", "Stromdichte rückwärts 2", "Pulsparameter 2", "Teiledicke", "Bohrlochreinigung" };
            List<IDualElement> _blocks = CoreElementLogic.ExtractElementsByType<IDualElement>(repository, "Class", "block");
            string code = "";
            foreach (string t in taggedValues)
            {
                code = code + findTaggedValue(ref _blocks, t);
            }
            saveCode(code);

        }
        /// <summary>
        /// Returns the value of the first tag with this exact name found across the blocks, in the
        /// order they were extracted, followed by ", ". It returns an empty field ", " when no
        /// block has the tag, so the line always ends with ", ".
        /// </summary>
        public string findTaggedValue(ref List<IDualElement> _blocks, string _tag)
        {

            foreach (IDualElement elem in _blocks)
            { foreach (EA.TaggedValue tag in elem.TaggedValuesEx)
                {

                    // A value holding a comma or a quote is quoted, its quotes doubled, so it
                    // stays one field.
                    if (tag.Name.Equals(_tag)) { return (tag.Value.IndexOfAny(new[] { ',', '"' }) < 0 ? tag.Value : "\"" + tag.Value.Replace("\"", "\"\"") + "\"") + ", "; };
                }


            }
            return ", ";
        }

        public void saveCode(string code)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "Code.csv";
            dlg.Filter = "CSV file (*.csv)|*.csv| All Files (*.*)|*.*";
            // If the dialog is cancelled, nothing is written and the generated line is discarded.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                StreamWriter sw = new StreamWriter(dlg.OpenFile());
                sw.WriteLine(code);
                sw.Dispose();
                sw.Close();
            }
        }
    }
}
