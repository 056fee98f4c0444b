/*
 * Drives the add-in through the same entry points the host calls: menu queries and clicks,
 * post-new and open, tab and close events, and ExecuteCommand with a step key. Each test builds a
 * fresh AddinHost from the Model XML, sometimes with a stored LevelSettings value, and disposes it
 * at the end. Results are read from the step-through dockable, whose steps are controls found by
 * name, or from the repository's selection and current diagram. Dialogs.Answer sets, before the
 * triggering call, how each raised form is filled and closed.
 */
using System.Linq;
using System.Windows.Forms;
using RAMIToolbox.BaseGUI;
using RAMIToolbox.Model;
using RAMIToolbox.Properties;
using Toolbox.Core.BaseGUI;
using Xunit;

namespace RAMIToolbox.Tests
{
    /// <summary>
    /// The add-in as the host drives it: its menu, its host events and its step-through commands,
    /// on a station level whose function layer holds a diagram.
    /// </summary>
    public class AddinTests
    {
        /// <summary>
        /// PackageGUID of the Station package in Model; LevelSettings points at it, which ties that
        /// package to a configured level.
        /// </summary>
        private const string StationGuid = "{5A7E0000-0000-4000-8000-000000000004}";
        /// <summary>
        /// Semicolon-separated key=value pairs where only WS names a package. The LevelSettings
        /// test compares the written setting to this exact string, so key order and the literal
        /// "null" matter.
        /// </summary>
        private const string LevelSettings = "CW=null;EN=null;WU=null;WS=" + StationGuid + ";CD=null;DE=null;PR=null";
        /// <summary>
        /// Path prefix of the station's layer packages; it ends with a slash so a layer name can be
        /// appended directly.
        /// </summary>
        private const string Layers = "RAMI 4.0/Station/Interoperability/";
        /// <summary>
        /// The Function Layer is the only layer package holding a diagram. PPR holds one too but
        /// has no view stereotype, Press is a level package with a plain diagram, and Overview sits
        /// at the root in no level.
        /// </summary>
        private const string Model = @"<Model><Package Name=""RAMI 4.0"">
  <Package Name=""Station"" Stereotype=""RAMI::WS"" PackageGUID=""" + StationGuid + @""">
    <Package Name=""Interoperability"" Stereotype=""RAMI::Interop Layers"">
      <Package Name=""Business Layer"" Stereotype=""view"" TreePos=""1""/>
      <Package Name=""Function Layer"" Stereotype=""view"" TreePos=""2"">
        <Element Name=""Assembly"" Type=""Activity""><Element Name=""Pick"" Type=""Action""/><Element Name=""Place"" Type=""Action""/></Element>
        <Diagram Name=""Functions"" Type=""RAMI Layers::RAMI Function Layer""/>
      </Package>
      <Package Name=""Asset Layer"" Stereotype=""view"" TreePos=""6""/>
      <Package Name=""PPR"" TreePos=""7""><Diagram Name=""PPR"" Type=""RAMI Diagrams::RAMI PPR""/></Package>
    </Package>
    <Package Name=""Press"" Stereotype=""RAMI::CD""><Diagram Name=""Press"" Type=""Logical""/></Package>
  </Package>
  <Diagram Name=""Overview"" Type=""Logical""/>
</Package></Model>";

        /// <summary>
        /// Throws InvalidCastException if the add-in's dockable is any other type.
        /// </summary>
        private static StepThroughDockable Dockable(AddinHost host) => (StepThroughDockable)host.Addin.Dockable;

        /// <summary>
        /// A step exists when the dockable holds a control with that Name, such as "wsfGoTo" or
        /// "cwDesc".
        /// </summary>
        private static bool HasStep(AddinHost host, string key) => Dialogs.Find<Control>(Dockable(host), c => c.Name == key) != null;

        /// <summary>
        /// Simulates a click on an entry under the add-in's header in the main menu.
        /// </summary>
        private static void Click(AddinHost host, string caption) =>
            host.Addin.EA_MenuClick(host.Repository, "MainMenu", Resources.MenuHeader, caption);

        [Fact]
        public void Menu_ListsTheVisibleCommands_AHiddenOneRunsThroughExecuteCommand()
        {
            using (var host = new AddinHost(Model))
            {
                // An empty location yields the header; the leading "-" makes it a submenu in the
                // host's menu convention, and "&" sets its access key.
                Assert.Equal("-&RAMI Toolbox", host.Addin.EA_GetMenuItems(host.Repository, "MainMenu", ""));
                // The expected order is exact, so adding, hiding or reordering a visible command
                // breaks this assertion.
                Assert.Equal(new[]
                {
                    Resources.MenuAMLMetamodel, Resources.MenuExportAMLMetamodel, Resources.MenuSetAMLBaseType,
                    Resources.MenuCreateProfile, Resources.MenuSaveProfile, Resources.MenuAutomationMLInterface,
                    Resources.MenuSearchComponent, Resources.MenuFMEAComposite, Resources.MenuChangeStepThrough, Resources.MenuAbout
                }, (string[])host.Addin.EA_GetMenuItems(host.Repository, "MainMenu", Resources.MenuHeader));
                bool enabled = false, isChecked = false;
                // The state is returned through the ref parameters; only enabled is checked here.
                host.Addin.EA_GetMenuState(host.Repository, "MainMenu", Resources.MenuHeader, Resources.MenuAMLMetamodel, ref enabled, ref isChecked);
                Assert.True(enabled);

                // "Show Step-Through" is hidden, but the step-through window runs it.
                Assert.False(host.Addin.IsItemVisible(Resources.MenuShowStepThrough));
                host.Addin.ExecuteCommand(Resources.MenuShowStepThrough, "");
                // Single throws unless exactly one visible form carries the dockable title.
                var window = Application.OpenForms.Cast<Form>().Single(f => f.Text == Resources.DockableTitle && f.Visible);

                // Closed by the user, it is shown again with its steps.
                window.Close();
                host.Addin.ExecuteCommand(Resources.MenuShowStepThrough, "");
                // The same form reference becomes visible again, so re-showing reuses the closed
                // window rather than creating a new one.
                Assert.True(window.Visible && HasStep(host, "cwDesc"));
            }
        }

        [Fact]
        public void FileOpen_WithLevelSettings_ShowsTheStepsOfTheLayersThatHoldDiagrams()
        {
            // The setting is stored before the add-in starts, so the steps are built at file open.
            using (var host = new AddinHost(Model, ("LevelSettings", LevelSettings)))
            {
                Assert.True(HasStep(host, "wsfGoTo"));
                Assert.False(HasStep(host, "wsbGoTo"));
                // Asset Layer holds no diagram, and the PPR diagram sits in a package without the
                // view stereotype.
                Assert.False(HasStep(host, "wsaGoTo"));   // the PPR diagram is in no layer
                // cwDesc is present whether or not any layer holds a diagram.
                Assert.True(HasStep(host, "cwDesc"));
            }
            using (var host = new AddinHost(Model))
            {
                // Without level settings, no layer steps are built, even though the function layer
                // holds a diagram.
                Assert.False(HasStep(host, "wsfGoTo"));
            }
        }

        [Fact]
        public void NewDiagram_ShowsTheStepsOfItsLayer()
        {
            using (var host = new AddinHost(Model, ("LevelSettings", LevelSettings)))
            {
                var layer = host.Package(Layers + "Business Layer");
                EA.Diagram diagram = layer.Diagrams.AddNew("Business", "RAMI Layers::RAMI Business Layer");
                // Update stores the new diagram and Refresh makes the collection see it; the event
                // below looks the diagram up by these IDs.
                diagram.Update();
                layer.Diagrams.Refresh();

                // False means the handler reports that it did not change the diagram.
                Assert.False(host.Addin.EA_OnPostNewDiagram(host.Repository, new EA.EventProperties(
                    new EA.EventProperty("DiagramID", diagram.DiagramID), new EA.EventProperty("PackageID", layer.PackageID))));
                Assert.True(HasStep(host, "wsbGoTo"));
            }
        }

        [Fact]
        public void OpenDiagramAndTabChange_MarkTheStepOfTheDiagramsLevelAndLayer()
        {
            using (var host = new AddinHost(Model, ("LevelSettings", LevelSettings)))
            {
                var functions = host.OpenDiagram(Layers + "Function Layer/Functions");
                // The marked key joins the level and layer prefix with "Desc".
                Assert.Equal("wsfDesc", Dockable(host).MarkedKey);
                // An open function layer diagram enables this command; closing it disables it
                // again.
                Assert.True(host.Addin.IsItemEnabled("GenerateProperLayer"));

                host.OpenDiagram("RAMI 4.0/Overview");
                // A diagram in no level or layer marks the bare "Desc" key.
                Assert.Equal("Desc", Dockable(host).MarkedKey);

                // A diagram in a level package, not in a layer, marks the innermost level.
                var press = host.OpenDiagram("RAMI 4.0/Station/Press/Press");
                Assert.Equal("cdDesc", Dockable(host).MarkedKey);
                // A tab change to the diagram that is already marked leaves the mark as it is.
                host.Addin.EA_OnTabChanged(host.Repository, press.Name, press.DiagramID);
                Assert.Equal("cdDesc", Dockable(host).MarkedKey);

                // The diagram is made current in the repository first so that the tab change and
                // the current diagram agree.
                host.Repository.OpenDiagram(functions.DiagramID);
                host.Addin.EA_OnTabChanged(host.Repository, functions.Name, functions.DiagramID);
                Assert.Equal("wsfDesc", Dockable(host).MarkedKey);

                host.Addin.EA_OnPostCloseDiagram(host.Repository, functions.DiagramID);
                Assert.False(host.Addin.IsItemEnabled("GenerateProperLayer"));
            }
        }

        [Fact]
        public void NewConcept_GetsTheChosenRoleClassAndItsOwnDiagram()
        {
            using (var host = new AddinHost(Model))
            {
                var layer = host.Package(Layers + "Function Layer");
                EA.Element concept = layer.Elements.AddNew("Drive", "RAMI::concept");
                concept.Update();
                // Selects the second entry of the role-class list and clicks OK. The "== 1"
                // comparison only puts the assignment inside the boolean chain.
                Dialogs.Answer(f => f is ChooseValuefromListForm form
                                    && (Dialogs.Find<ListBox>(form).SelectedIndex = 1) == 1 && Dialogs.Click(form, "OK"));

                host.Addin.EA_OnPostNewElement(host.Repository, new EA.EventProperties(new EA.EventProperty("ElementID", concept.ElementID)));

                // The list's order must match AMLConstants.AMLRoleClasses, since index 1 is
                // expected in the alias.
                Assert.Equal(AMLConstants.AMLRoleClasses[1], concept.Alias);
                concept.Diagrams.Refresh();
                // Exactly one child diagram is expected, holding one object that is the concept
                // itself.
                var diagram = concept.Diagrams.Cast<EA.Diagram>().Single();
                diagram.DiagramObjects.Refresh();
                Assert.Equal(new object[] { "Drive", "RAMI Diagrams::DIAMOND Common Concept Model" }, new object[] { diagram.Name, diagram.Type });
                Assert.Equal(concept.ElementID, diagram.DiagramObjects.Cast<EA.DiagramObject>().Single().ElementID);
            }
        }

        [Fact]
        public void ChangeStepThrough_SwitchesBetweenTheTwoGuides()
        {
            using (var host = new AddinHost(Model))
            {
                // One click switches to the other guide, whose steps include bMatrix and not
                // cwDesc; a second click switches back.
                Click(host, Resources.MenuChangeStepThrough);
                Assert.True(HasStep(host, "bMatrix"));
                Assert.False(HasStep(host, "cwDesc"));

                Click(host, Resources.MenuChangeStepThrough);
                Assert.True(HasStep(host, "cwDesc"));
            }
        }

        [Fact]
        public void About_ShowsTheModalAboutWindow()
        {
            using (var host = new AddinHost(Model))
            {
                string title = null;
                // The title is captured inside the answer, because the form is gone by the time
                // Click returns.
                Dialogs.Answer(f => f is AboutForm && (title = f.Text) != null && Dialogs.Click(f, "OK"));

                Click(host, Resources.MenuAbout);

                Assert.Equal("RAMI Toolbox", title);
            }
        }

        [Fact]
        public void GoTo_SelectsTheLayerPackage_OrAsksForAModelStructure()
        {
            using (var host = new AddinHost(Model, ("LevelSettings", LevelSettings)))
            {
                // The parameter "wsf" names the level and layer step; Same checks that the
                // selected package is the very object host.Package returns.
                host.Addin.ExecuteCommand("GoTo", "wsf");
                Assert.Same(host.Package(Layers + "Function Layer"), host.Repository.GetTreeSelectedPackage());
            }
            using (var host = new AddinHost(Model))
            {
                string message = null;
                // Without level settings the command only shows this message and leaves the tree
                // selection empty.
                Dialogs.Answer(f => (message = RuntimeDialogs.MessageText(f)) != null && Dialogs.Click(f, "OK"));

                host.Addin.ExecuteCommand("GoTo", "wsf");

                Assert.Equal("Please first create suitable Model Structure!", message);
                Assert.Null(host.Repository.GetTreeSelectedPackage());
            }
        }

        [Fact]
        public void LevelSettings_WritesTheChosenLevelAndReloadsTheSteps()
        {
            using (var host = new AddinHost(Model))
            {
                // The selected Station package becomes the level that the accepted ChoosePathForm
                // writes.
                host.Select("RAMI 4.0/Station");
                Dialogs.Answer(f => f is ChoosePathForm && Dialogs.Click(f, "OK"));

                host.Addin.ExecuteCommand("LevelSettings", "");

                Assert.Equal(LevelSettings, host.Addin.GetAddInSetting("LevelSettings", ""));
                // The steps reload at once: the function layer step appears without reopening the
                // file.
                Assert.True(HasStep(host, "wsfGoTo"));
            }
        }

        [Fact]
        public void ActivityGrouping_ShowsTheNestedActionsInANewDiagram()
        {
            using (var host = new AddinHost(Model))
            {
                // Assembly is an Activity whose nested Actions are Pick and Place.
                host.Select(Layers + "Function Layer/Assembly");

                host.Addin.ExecuteCommand(Resources.MenuActivityGrouping, "");

                // The new diagram becomes the current one, which is how the test finds it.
                var diagram = host.Repository.GetCurrentDiagram();
                diagram.DiagramObjects.Refresh();
                Assert.Equal(new object[] { "Functional Grouping", "RAMI Layers::RAMI Function Layer" }, new object[] { diagram.Name, diagram.Type });
                // Nested actions are expected in model order.
                Assert.Equal(new[] { "Pick", "Place" }, diagram.DiagramObjects.Cast<EA.DiagramObject>()
                    .Select(o => host.Repository.GetElementByID(o.ElementID).Name));
            }
        }
    }
}
