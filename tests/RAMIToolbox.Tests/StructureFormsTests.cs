/*
 * Covers the commands that build the RAMI level structure, and the add-in's own forms. Modal forms
 * are driven through dialog answers registered before the call; a non-modal window is found among
 * the open forms and clicked directly. StationModel and StationSettings together give the
 * add-model test a station package and the LevelSettings string that records that package's GUID
 * under WS. Results are read back as packages, stereotypes, diagrams and the add-in setting.
 */
using System.Linq;
using System.Windows.Forms;
using RAMIToolbox.BaseGUI;
using RAMIToolbox.Functions.ProjectCreation;
using Xunit;

namespace RAMIToolbox.Tests
{
    /// <summary>
    /// The model structure commands and the add-in's own forms: create structure (CreateModelStructureForm
    /// with ChoosePathForm), ProjectFactoryForm, add model (SelectModelKinds), the AML type list
    /// and the matrix choice.
    /// </summary>
    public class StructureFormsTests
    {
        /// <summary>
        /// This GUID must match the WS entry in StationSettings, so that the recorded level points
        /// at this package.
        /// </summary>
        private const string StationModel = @"<Model><Package Name=""RAMI 4.0"">
            <Package Name=""Station"" Stereotype=""RAMI::WS"" PackageGUID=""{11111111-0000-0000-0000-000000000004}"">
              <Package Name=""Interoperability"" Stereotype=""RAMI::Interop Layers"">
                <Package Name=""Function Layer"" Stereotype=""view"">
                  <Diagram Name=""RAMI Function Layer"" Type=""RAMI Layers::RAMI Function Layer""/>
                </Package></Package></Package></Package></Model>";

        /// <summary>
        /// One entry per level from CW to PR. Only WS holds a GUID, and the others are null.
        /// </summary>
        private static (string, string) StationSettings =>
            ("LevelSettings", "CW=null;EN=null;WU=null;WS={11111111-0000-0000-0000-000000000004};CD=null;DE=null;PR=null");

        [Fact]
        public void CreateStructure_FromTheRootChosenInChoosePath_CreatesTheTickedLevels()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""RAMI 4.0""/></Model>"))
            {
                // The root is selected, and it carries no level stereotype.
                host.Select("RAMI 4.0");
                bool pathChosen = false;
                // One callback answers both forms. ChoosePathForm is confirmed but the callback
                // returns false. CreateModelStructureForm first opens ChoosePathForm through its
                // ". . ." button, and is filled in only once its checkboxes are enabled.
                Dialogs.Answer(f =>
                {
                    if (f is ChoosePathForm)
                        return Dialogs.Click(f, "OK") && false;
                    if (!(f is CreateModelStructureForm))
                        return false;
                    // The root has no level stereotype: every level stays locked until "..." picks it.
                    if (!Dialogs.Find<CheckBox>(f, c => c.Name == "chbCW").Enabled)
                    {
                        // BeginInvoke posts the click so it runs after the callback returns, and
                        // pathChosen keeps it from being posted twice.
                        if (!pathChosen)
                            f.BeginInvoke((MethodInvoker)(() => Dialogs.Click(f, ". . .")));
                        pathChosen = true;
                        return false;
                    }
                    // Ticks the world level, naming it World, then the enterprise level and the
                    // PPR option.
                    Dialogs.Find<CheckBox>(f, c => c.Name == "chbCW").Checked = true;
                    Dialogs.Find<TextBox>(f, c => c.Name == "texbCW").Text = "World";
                    Dialogs.Find<CheckBox>(f, c => c.Name == "chbEN").Checked = true;
                    Dialogs.Find<CheckBox>(f, c => c.Name == "chbIncludePPR").Checked = true;
                    return Dialogs.Click(f, "OK");
                });

                host.Addin.ExecuteCommand("CreateStructure", "");

                Assert.Equal("CW", host.Package("RAMI 4.0/World").StereotypeEx);
                // No text was typed for the enterprise, so it takes the name Enterprise.
                Assert.Equal("EN", host.Package("RAMI 4.0/World/Enterprise").StereotypeEx);
                // Seven sub-packages in the enterprise's interoperability package, against six for
                // the work unit in the next test.
                Assert.Equal(7, host.Package("RAMI 4.0/World/Enterprise/Interoperability").Packages.Count);
                // PPR is created under the world level, not under the enterprise.
                var ppr = host.Package("RAMI 4.0/World/Interoperability/PPR");
                ppr.Diagrams.Refresh();
                Assert.Equal("RAMI Diagrams::RAMI PPR", ppr.Diagrams.Cast<EA.Diagram>().Single().Type);
            }
        }

        [Fact]
        public void ProjectFactoryForm_OK_CreatesTheLevelsDownToTheTickedOneAndRecordsThem()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""RAMI 4.0""/></Model>"))
            {
                // The form is built before the answer is registered, and ShowDialog below triggers
                // the answer.
                var form = new ProjectFactoryForm(host.Addin, host.Repository);
                Dialogs.Answer(f =>
                {
                    // Ticking WU ticks the levels above it.
                    Dialogs.Find<CheckBox>(f, c => c.Name == "checkBoxWU").Checked = true;
                    // Only the world level is named. The enterprise and work unit get their
                    // default names, as the path below shows.
                    Dialogs.Find<ComboBox>(f, c => c.Name == "comboBoxCW").Text = "World";
                    return Dialogs.Click(f, "OK");
                });

                form.ShowDialog();

                var workUnit = host.Package("RAMI 4.0/World/Enterprise/Work Unit");
                Assert.Equal("WU", workUnit.StereotypeEx);
                Assert.Equal(6, host.Package("RAMI 4.0/World/Enterprise/Work Unit/Interoperability").Packages.Count);
                // Nothing ticked PPR, so no PPR package exists.
                Assert.Null(host.Find("RAMI 4.0/World/Interoperability/PPR"));
                // The setting records the new work unit's GUID under WU.
                Assert.Contains("WU=" + workUnit.PackageGUID, host.Addin.AddIn.GetAddInSetting("LevelSettings", ""));
            }
        }

        [Fact]
        public void ProjectFactoryForm_WithoutTheRoot_ShowsTheMessageAndStops()
        {
            // The model lacks the RAMI 4.0 root package.
            using (var host = new AddinHost(@"<Model><Package Name=""Factory""/></Model>"))
            {
                // The answer is registered before the form is built, because the constructor
                // itself shows the message.
                Dialogs.Answer(f => RuntimeDialogs.MessageText(f) != null && Dialogs.Click(f, "OK"));

                var form = new ProjectFactoryForm(host.Addin, host.Repository);

                // The constructor already set Abort, so the caller can tell the form was stopped.
                Assert.Equal(DialogResult.Abort, form.DialogResult);
                Assert.Equal(DialogResult.Abort, form.ShowDialog());   // the caller's dialog closes at once
            }
        }

        [Fact]
        public void ProjectFactoryForm_ListsTheLevelPackagesOfOneNameOnce()
        {
            // Two WS packages are both named Station, one directly under the root and one inside a
            // work unit.
            using (var host = new AddinHost(@"<Model><Package Name=""RAMI 4.0"">
                <Package Name=""Station"" Stereotype=""RAMI::WS""/>
                <Package Name=""Work Unit"" Stereotype=""RAMI::WU""><Package Name=""Station"" Stereotype=""RAMI::WS""/></Package></Package></Model>"))
            {
                var form = new ProjectFactoryForm(host.Addin, host.Repository);

                // Index 3 is the fourth level, WS, following the CW, EN, WU, WS order. The shared
                // name is listed once.
                Assert.Equal(new object[] { "Station" }, form.ComboBoxes[3].Items.Cast<object>());
            }
        }

        [Fact]
        public void AddModel_CreatesTheChosenModelKindInTheLayerOfTheStep()
        {
            using (var host = new AddinHost(StationModel, StationSettings))
            {
                // The argument names the layer's diagram type and the model kinds offered for it.
                host.Addin.ExecuteCommand("AddModel", "wsf|RAMI Layers::RAMI Function Layer;MDGDgm=RAMI Layers::RAMI Function Layer|Logical;");
                // The window opens non-modally, so it is found among the open forms and driven
                // directly.
                var window = Application.OpenForms.OfType<SelectModelKinds>().Single();
                Assert.True(window.IsVisible);
                // Ticks the first two model kinds in the list.
                Dialogs.Find<CheckedListBox>(window).SetItemChecked(0, true);
                Dialogs.Find<CheckedListBox>(window).SetItemChecked(1, true);
                Dialogs.Click(window, "Create");
                Application.DoEvents();   // the window closes itself

                Assert.False(window.IsVisible);
                var diagram = host.Diagram("RAMI 4.0/Station/Interoperability/Function Layer/Logical");
                Assert.Equal("Logical", diagram.Type);
                // The layer's diagram of that kind exists already and is reused.
                Assert.Equal(2, host.Package("RAMI 4.0/Station/Interoperability/Function Layer").Diagrams.Count);
                // The reused Logical diagram becomes the current diagram.
                Assert.Equal(diagram.DiagramID, host.Repository.GetCurrentDiagram().DiagramID);
            }
        }

        [Fact]
        public void NewPropertyElement_CancelInTheAMLTypeList_LeavesTheAliasEmpty()
        {
            using (var host = new AddinHost(@"<Model><Package Name=""DIAMOND Common Concept Model"">
                <Element Name=""Torque"" Type=""Class"" Stereotype=""RAMI::property"" ElementID=""8""/></Package></Model>"))
            {
                // Cancels the AML type list that the new-element event opens for a property.
                Dialogs.Answer(f => Dialogs.Click(f, "Cancel"));
                // Fires the new-element event for the Torque property, ID 8.
                host.Addin.EA_OnPostNewElement(host.Repository, new EA.EventProperties(new EA.EventProperty("ElementID", 8)));

                // After the cancel the alias is an empty string.
                Assert.Equal("", host.Repository.GetElementByID(8).Alias);
            }
        }

        [Fact]
        public void SelectMatrixForm_OK_GivesTheTypeOfTheChosenMatrix()
        {
            // The step-through's GenerateProperLayer opens it, but that handler needs WPF.
            using (var form = new SelectMatrixForm())
            {
                Dialogs.Answer(f =>
                {
                    // The list shows display names, and the form maps the chosen one to a type
                    // name.
                    Dialogs.Find<ListBox>(f).SelectedItem = "Asset Layer Matrix";
                    return Dialogs.Click(f, "OK");
                });

                // ShowDialog returns once the registered answer clicks OK.
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                // The display name Asset Layer Matrix maps to the type RAMIAssetLayerMatrix.
                Assert.Equal("RAMIAssetLayerMatrix", form.MatrixType);
            }
        }
    }
}
