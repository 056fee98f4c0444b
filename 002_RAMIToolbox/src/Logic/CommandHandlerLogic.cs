/*
 * Routes add-in menu and toolbar commands to their handlers and decides whether each command is
 * enabled and visible. The constructor registers every command in a dictionary keyed by its
 * caption or name, and it subscribes to repository open and close events that feed IsProjectOpen.
 * IsCommandEnabled, IsCommandVisible and ExecuteCommand look a command up in that dictionary and
 * call its delegates. Most handlers either hand the repository to a form or logic class, or run
 * model changes with the repository's BatchAppend switched on and switch it back off in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using EA;
using RAMIToolbox.BaseGUI;
using RAMIToolbox.Functions.AutomationML;
using RAMIToolbox.Functions.Choose_Path;
using RAMIToolbox.Functions.Export;
using RAMIToolbox.Functions.Transformation;
using RAMIToolbox.Model;
using RAMIToolbox.Properties;
using Toolbox.Core.BaseGUI;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Helpers;
using Toolbox.Core.Logic;
using StabilityTypes = Toolbox.Core.Model.StabilityTypes;
using PackageProxy = Toolbox.Core.Model.PackageProxy;

namespace RAMIToolbox.Logic
{
    /// <summary>
    /// Holds command registrations plus a small amount of UI state: the open flags, the
    /// step-through dockable choice and the single model-kind window.
    /// </summary>
    public class CommandHandlerLogic
    {
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Core services of the host add-in, taken from the toolbox in the constructor and used for
        /// step-through dockable updates.
        /// </summary>
        private readonly IToolboxCore Core;
        private IToolboxInfo Toolbox { get; set; }
        /// <summary>
        /// Read through the add-in on every access, so it always reflects whatever repository the
        /// host currently has loaded.
        /// </summary>
        private EA.Repository Repository => Toolbox.AddIn.App.Repository;
        /// <summary>
        /// Forwards straight to the repository's BatchAppend, so setting it changes repository
        /// behaviour at once; handlers set it true before their work and false in finally.
        /// </summary>
        private bool BatchAppend
        {
            get => Repository.BatchAppend;
            set => Repository.BatchAppend = value;
        }
        private AssemblyInfo Info => Toolbox.Info;
        private Logger Logger => Toolbox.Logger;
        /// <summary>
        /// Starts true and is overwritten only by OnActiveRepositoryChanged.
        /// </summary>
        private bool IsRepositoryOpen { get; set; } = true;

        public bool IsProjectOpen()
        {
            // Reading Models throws when no repository is loaded, and the catch turns that into
            // false; otherwise the answer comes from the flag kept by the repository-changed
            // event.
            try
            {
                _ = Toolbox.AddIn.App.Repository.Models;
                return IsRepositoryOpen;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Must be set from elsewhere in the assembly; IsDiagramOpen reports true only when this
        /// flag is set and the repository also returns a current diagram.
        /// </summary>
        internal bool IsCurrentDiagramOpen { get; set; }

        public bool IsDiagramOpen()
        {
            EA.Diagram diag = null;
            // Any exception from the host while fetching the current diagram counts as having no
            // diagram open.
            try
            {
                diag = Toolbox.AddIn.App.Repository.GetCurrentDiagram();
            }
            catch
            {
                diag = null;
            }

            return diag != null && IsCurrentDiagramOpen;
        }
        private bool IsVisible { get; set; } = true;

        /// <summary>
        /// Returns true when the requested minimum compares greater than or equal to the toolbox's
        /// configured stability, as ordered by the StabilityTypes enum, and IsVisible is set.
        /// IsAlpha, IsBeta and IsStable differ only in the minimum they pass.
        /// </summary>
        private bool CheckMinStability(StabilityTypes minStability = StabilityTypes.Stable)
        {
            var stability = Toolbox.Stability;
            return minStability >= stability && IsVisible;
        }

        private bool IsAlpha()
        {
            return CheckMinStability(StabilityTypes.Alpha);
        }

        private bool IsBeta()
        {
            return CheckMinStability(StabilityTypes.Beta);
        }

        private bool IsStable()
        {
            return CheckMinStability();
        }
        /// <summary>
        /// Always returns false, so commands that use it as their visibility check are reported as
        /// not visible by IsCommandVisible.
        /// </summary>
        private bool IsDeactivated()
        {
            return false;
        }
        private void OnActiveRepositoryChanged(object sender, EventArgs eventArgs)
        {
            // Only ActiveRepositoryChangedEventArgs carry the open state; any other argument type
            // leaves IsRepositoryOpen unchanged.
            var eaArgs = eventArgs as Toolbox.Core.Events.ActiveRepositoryChangedEventArgs;
            if (eaArgs != null)
            {
                IsRepositoryOpen = eaArgs.IsOpen;
            }
        }
        /// <summary>
        /// One registered command: the handler receives ExecuteCommand's parameter string, and a
        /// null Enabled or Visible delegate means the check always passes.
        /// </summary>
        private class CommandItem
        {
            internal readonly Action<string> Handler;
            internal readonly Func<bool> Enabled;
            internal readonly Func<bool> Visible;

            internal CommandItem(Action<string> handler, Func<bool> enabled = null, Func<bool> visible = null)
            {
                Handler = handler;
                Enabled = enabled;
                Visible = visible;
            }
        }

        /// <summary>
        /// Filled once by RegisterCommandHandlers; Add throws on a duplicate key, so two commands
        /// must never share a caption or name.
        /// </summary>
        private readonly Dictionary<string, CommandItem> _commandHandlers = new Dictionary<string, CommandItem>();
        /// <summary>
        /// Pairs each viewpoint with the matrix type key at the same position; Zip stops at the
        /// shorter sequence, and ToDictionary throws if a viewpoint repeats. OnGenerateProperLayer
        /// reads it by position, not by key.
        /// </summary>
        private readonly Dictionary<string, string> _diagMatrixType = RAMIConstants.RAMIViewpoints
            .Zip(RAMIConstants.RAMIMatrixTypeClearNames.Keys, (layer, matrixType) => new { layer, matrixType })
            .ToDictionary(pair => pair.layer, pair => pair.matrixType);
        private readonly Dictionary<string, string> _matrixTypeClearname = RAMIConstants.RAMIMatrixTypeClearNames;
        private readonly Dictionary<string, string> _diagExplainChapters;

        /// <summary>
        /// Holds "RAMI" or "SPES" once OnMenuChangeStepThrough has run; it starts null.
        /// </summary>
        public string currentDockable;
        /// <summary>
        /// The single model-kind window opened by OnAddModel, kept so a second request does not
        /// open another while it is visible.
        /// </summary>
        private SelectModelKinds selectModelKinds;
        public CommandHandlerLogic(IToolboxInfo toolbox)
        {
            // The dispatcher is created before anything else.
            _dispatcher = new DispatcherWrapper();
            Toolbox = toolbox;
            Core = Toolbox.AddIn.Core;
            // AutomationMLTransformation keeps the toolbox in a static member, so creating a
            // second instance of this class replaces it there too.
            AutomationMLTransformation.Toolbox = toolbox;
            Toolbox.AddIn.ActiveRepositoryChanged += OnActiveRepositoryChanged;
            RegisterCommandHandlers();
        }
        public bool IsCommandEnabled(string command)
        {
            CommandItem action;
            // Commands that were never registered count as enabled, so the host keeps them active.
            return _commandHandlers.TryGetValue(command, out action)
                ? action.Enabled == null || action.Enabled()
                : true;
        }

        public bool IsCommandVisible(string command)
        {
            CommandItem action;
            // Same rule as IsCommandEnabled: unknown commands and commands without a visibility
            // check are shown.
            return _commandHandlers.TryGetValue(command, out action)
                ? action.Visible == null || action.Visible()
                : true;
        }
        public void ExecuteCommand(string command, string parameter = "")
        {
            CommandItem action;
            // An unknown command is ignored silently.
            if (_commandHandlers.TryGetValue(command, out action))
            {
                action.Handler(parameter);
            }
        }


        /// <summary>
        /// Menu entries use captions from the resources as keys, while the window actions further
        /// down use fixed names such as "AddModel". The second argument decides when an entry is
        /// enabled and the third when it is visible.
        /// </summary>
        private void RegisterCommandHandlers()
        {
            // All entries from here to the step-through one have IsDeactivated as their visibility
            // check, so they are never shown.
            _commandHandlers.Add(Resources.MenuCalculateKPI,
                new CommandItem(OnCalculateKPI, null, IsDeactivated));
            _commandHandlers.Add(Resources.MenuPrizeOptimization,
                new CommandItem(OnOptimizePrice, null, IsDeactivated));
            _commandHandlers.Add(Resources.MenuScheduleProduction,
                new CommandItem(OnScheduleProduction, null, IsDeactivated));
            _commandHandlers.Add(Resources.MenuLayoutOptimization,
                new CommandItem(OnOptimizeLayout, null, IsDeactivated));
            _commandHandlers.Add(Resources.MenuPredictiveMaintenance,
                new CommandItem(OnPredictiveMaintenance, null, IsDeactivated));
            _commandHandlers.Add(Resources.MenuActivityGrouping,
                new CommandItem(OnActivityGrouping, null, IsDeactivated));
            _commandHandlers.Add(Resources.MenuShowStepThrough,
                new CommandItem(OnShowStepThrough, null, IsDeactivated));

            _commandHandlers.Add(Resources.MenuCreateMachineCode,
                                 new CommandItem(OnMachineCode, IsProjectOpen, IsDeactivated));
            _commandHandlers.Add(Resources.MenuAMLMetamodel,
                new CommandItem(OnNewAMLMetamodel, IsProjectOpen));
            _commandHandlers.Add(Resources.MenuExportAMLMetamodel,
                new CommandItem(OnExportAMLMetamodel, IsProjectOpen));
            _commandHandlers.Add(Resources.MenuSetAMLBaseType,
                new CommandItem(OnSetAMLBaseType, IsProjectOpen));
            _commandHandlers.Add(Resources.MenuCreateProfile,
                                 new CommandItem(OnCreateProfile, null, null));
            _commandHandlers.Add(Resources.MenuSaveProfile,
                                 new CommandItem(OnSaveProfile, null, null));
            // No checks at all, so this entry is always enabled and visible.
            _commandHandlers.Add(Resources.MenuAutomationMLInterface, new CommandItem(OnAutomationML));
            _commandHandlers.Add(Resources.MenuSearchComponent,
                                 new CommandItem(OnSearchComponent, IsProjectOpen, IsAlpha));
            _commandHandlers.Add(Resources.MenuFMEAComposite,
                                 new CommandItem(OnFindResources, IsProjectOpen, IsAlpha));
            _commandHandlers.Add(Resources.MenuChangeStepThrough,
                                 new CommandItem(OnMenuChangeStepThrough, null, IsAlpha));
            _commandHandlers.Add(Resources.MenuAbout, new CommandItem(OnAbout));

            // These names are the commands sent by the toolbox windows; their parameter string is
            // passed straight to the handler.
            _commandHandlers.Add("AddModel", new CommandItem(OnAddModel, IsProjectOpen, IsAlpha));
            _commandHandlers.Add("GoTo", new CommandItem(OnGoTo, IsProjectOpen, IsAlpha));
            _commandHandlers.Add("CreateStructure", new CommandItem(OnCreateModelStructure, IsProjectOpen, IsAlpha));
            _commandHandlers.Add("LevelSettings", new CommandItem(OnLevelSettings, IsProjectOpen, IsAlpha));
            // Needs a current diagram rather than just an open project, and is shown at the Stable
            // level.
            _commandHandlers.Add("GenerateProperLayer", new CommandItem(OnGenerateProperLayer, IsDiagramOpen, IsStable));
            _commandHandlers.Add("AllocateItems", new CommandItem(OnAllocateItems, IsProjectOpen, IsAlpha));
            _commandHandlers.Add("RefineItems", new CommandItem(OnRefineItems, IsProjectOpen, IsAlpha));
        }

        private void OnCreateProfile(string parameter)
        {
            // The constructor does the work; the object is not kept.
            new CreateProfileLogic_original(Repository);
        }
        private void OnSaveProfile(string parameter)
        {
            new SaveProfileLogic(Repository);
        }
        private void OnAutomationML(string parameter)
        {
            var win = new AutomationML(Repository);
            win.Show();
        }

        /// <summary>
        /// Returns the first top-level model whose name matches exactly, and creates one only when
        /// none matches, so repeated calls reuse the same root package.
        /// </summary>
        private EA.Package NewMetaModel(string name)
        {
            EA.Package metamodel = null;
            foreach (EA.Package package in Repository.Models)
            {
                if (package.Name == name)
                {
                    metamodel = package;
                    break;
                }
            }

            if (metamodel == null)
            {
                metamodel = Repository.Models.AddNew(name, "");
                metamodel.Update();
                // Refreshing makes the new package appear in the Models collection, so later
                // lookups by name find it.
                Repository.Models.Refresh();
            }
            return metamodel;
        }

        private void OnNewAMLMetamodel(string parameter)
        {
            // Runs outside the try block, so a failure while finding or creating the root model is
            // not caught here.
            EA.Package metamodel = NewMetaModel("DIAMOND Common Concept Model");

            try
            {
                string modelname = Microsoft.VisualBasic.Interaction.InputBox("Metamodel Name", "Name", "DIAMOND Common Concept Diagram");
                // A cancelled dialog gives an empty name: nothing is created.
                if (modelname == "")
                {
                    return;
                }
                // The new package goes under the shared root, and each run with a different name
                // adds another sibling package.
                var metamodelpackage = metamodel.Packages.AddNew(modelname, "") as EA.Package;
                metamodelpackage.Update();
                metamodel.Packages.Refresh();
                //Add ModelDiagram
                var diagram = metamodelpackage.Diagrams.AddNew(modelname,
                                                          "RAMI Diagrams::DIAMOND Common Concept Model") as EA.Diagram;
                diagram.Update();

                // Each sub-package is saved and the collection refreshed before the next is added,
                // so the package ends up with concepts, relations and properties.
                metamodelpackage.Packages.AddNew("concepts", "").Update();
                metamodelpackage.Packages.Refresh();
                metamodelpackage.Packages.AddNew("relations", "").Update();
                metamodelpackage.Packages.Refresh();
                metamodelpackage.Packages.AddNew("properties", "").Update();
                metamodelpackage.Packages.Refresh();

                // Opening the diagram is the last step, so it only happens when every package was
                // created.
                Repository.OpenDiagram(diagram.DiagramID);
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show("Metamodel could not be created: " + exception.Message);
            }
        }
        private void OnExportAMLMetamodel(string parameter)
        {
            new ExportAMLMetamodel(Repository);
        }
        private void OnSetAMLBaseType(string parameter)
        {
            // Only an element selected in the current context is handled; any other selection gets
            // the hint message instead.
            if (Repository.GetContextItemType() == ObjectType.otElement)
            {
                try
                {
                    EA.Element elem = Repository.GetContextObject();
                    // The stereotype chooses which AML list the form offers; an element with any
                    // other stereotype gets no form and no message.
                    switch (elem.Stereotype)
                    {
                        case "concept":
                            ChooseValuefromListForm concept = new ChooseValuefromListForm(AMLConstants.AMLRoleClasses, elem);
                            concept.ShowDialog();
                            break;
                        case "relation":
                            ChooseValuefromListForm relation = new ChooseValuefromListForm(AMLConstants.AMLInterfaceClasses, elem);
                            relation.ShowDialog();
                            break;
                        case "property":
                            ChooseValuefromListForm prop = new ChooseValuefromListForm(AMLConstants.AMLAttributeTypes, elem);
                            prop.ShowDialog();
                            break;
                    }
                }
                catch (Exception exception)
                {
                    System.Windows.Forms.MessageBox.Show("AML base type could not be set: " + exception.Message);
                }

            }
            else
            {
                System.Windows.MessageBox.Show("Please start Function on 'Concept', 'Property' or 'Relation'!");
            }
        }
        private void OnShowStepThrough(string parameter)
        {
            // Opens the add-in window by its dockable title from the resources.
            Repository.ShowAddinWindow(Resources.DockableTitle);
            Logger.Info(">>> " + Toolbox.Info.GetCurrentMethod() + " ");
        }
        private void OnActivityGrouping(string parameter)
        {
            // These handlers pass the repository to static logic methods and log nothing
            // themselves.
            ModelElementLogic.GroupActivities(Repository);
        }
        private void OnCalculateKPI(string parameter)
        {
            AILogic.CalculateKPI(Repository);
        }
        private void OnOptimizePrice(string parameter)
        {
            AILogic.OptimizePrice(Repository);
        }
        private void OnOptimizeLayout(string parameter)
        {
            AILogic.OptimizeLayout(Repository);
        }
        private void OnScheduleProduction(string parameter)
        {
            AILogic.ScheduleProduction(Repository);
        }
        private void OnPredictiveMaintenance(string parameter)
        {
            AILogic.PredictiveMaintenance(Repository);
        }

        private void OnSearchComponent(string parameter)
        {
            // Despite the command name, this runs the AutomationML system unit class
            // transformation on the repository.
            AutomationMLTransformation.TransformSystemUnitClass(Repository);
            Logger.Info(">>> " + Toolbox.Info.GetCurrentMethod() + " ");
        }

        private void OnFindResources(string parameter)
        {
            FMEACreation.CreateFMEADiagram(Repository);
        }
        private void OnMenuChangeStepThrough(string parameter)
        {
            // Toggles between two configuration files named in the add-in settings, with built-in
            // default file names. Because currentDockable starts null, the first call goes to the
            // else branch and loads the RAMI configuration.
            if (currentDockable == "RAMI")
            {
                // The file is looked up next to the add-in assembly.
                Core.UpdateStepThroughDockable(Path.Combine(Info.AssemblyDirectory, Toolbox.AddIn.GetAddInSetting("StepThroughSPESConfig", "RAMIStepThroughSPES.xml")));
                currentDockable = "SPES";
            }
            else
            {
                Core.UpdateStepThroughDockable(Path.Combine(Info.AssemblyDirectory, Toolbox.AddIn.GetAddInSetting("StepThroughConfig", "RAMIStepThrough.xml")));
                currentDockable = "RAMI";
            }
        }
        private void OnCreateModelStructure(string obj)
        {
            // Returning before the try block means neither BatchAppend nor the finally logging is
            // touched when no project is open.
            if (!IsProjectOpen())
            {
                return;
            }

            try
            {
                BatchAppend = true;
                // Shown modally, so BatchAppend stays on for the whole time the user works in the
                // form.
                var model = new CreateModelStructureForm(Repository, Toolbox);
                model.ShowDialog();
            }
            catch (Exception exception)
            {
                Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + exception.Message + " !!");
            }
            finally
            {
                BatchAppend = false;
                Logger.Info(">>> " + Info.GetCurrentMethod() + " ");
            }
        }
        private void OnLevelSettings(string obj)
        {
            if (!IsProjectOpen())
            {
                return;
            }

            try
            {
                BatchAppend = true;
                PackageProxy package = null;
                var pkg = Repository.GetTreeSelectedPackage();
                // The form fills package through the ref argument; the last argument is passed as
                // true.
                var choosePathForm = new ChoosePathForm(Repository, Toolbox, pkg, ref package, true);
                choosePathForm.ShowDialog();
                Dictionary<string, string> ramiPathFromPackage;
                // Converts the chosen package into a path dictionary, stores it through the core,
                // then loads it back into a local that is not used further.
                ChoosePathLogic.GetRAMIPathFromPackage(Repository, package, out ramiPathFromPackage);
                ChoosePathLogic.SaveModelpathToFile(ramiPathFromPackage, Core);
                Dictionary<string, string> check;
                ChoosePathLogic.LoadModelpathFromFile(out check, Core);
            }
            catch (ObjectDisposedException)
            {
                // The finally block still runs after this return, so the layer scan and dockable
                // update below happen even when the form was closed.
                return; //Choose Path is closed Manually
            }
            catch (Exception exception)
            {
                Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + exception.Message + " !!");
            }
            finally
            {
                BatchAppend = false;
                Logger.Info(">>> " + Info.GetCurrentMethod() + " ");

                var alllayers = new List<string>();
                string[] attribute;
                // The setting is read as a list of name=value pairs separated by semicolons; for
                // example "R1=guid;R2=null" gives two entries, and only the first is looked up.
                var levelSettings = Toolbox.AddIn.GetAddInSetting("LevelSettings", "").Split(';');
                foreach (var attr in levelSettings)
                {
                    attribute = attr.Split('=');
                    try
                    {
                        // An entry without '=' makes attribute[1] throw, and that exception is
                        // swallowed by the empty catch, as is a GUID that no package matches.
                        if (attribute[1] != "null")
                        {
                            var levelPackage = Repository.GetPackageByGuid(attribute[1]);
                            // Only the first sub-package stereotyped "Interop Layers" is scanned;
                            // it collects layer packages into alllayers, matched against the level
                            // package's own stereotype.
                            foreach (EA.Package subpackage in levelPackage.Packages)
                            {
                                if (subpackage.StereotypeEx == "Interop Layers")
                                {
                                    ModelElementLogic.findPackagebyStereotype(ref alllayers, subpackage, levelPackage.StereotypeEx);
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                // Always loads the SPES configuration together with the collected layers, and sets
                // no value for currentDockable.
                Toolbox.AddIn.Core.UpdateStepThroughDockable(Path.Combine(Info.AssemblyDirectory, Toolbox.AddIn.GetAddInSetting("StepThroughSPESConfig", "RAMIStepThroughSPES.xml")), alllayers);
            }
        }

        private void OnAddModel(string parameter)
        {
            if (!IsProjectOpen())
            {
                return;
            }

            try
            {
                BatchAppend = true;
                // A new window is created only when none exists or the previous one is no longer
                // visible; otherwise the request does nothing.
                if (selectModelKinds == null || !selectModelKinds.IsVisible)
                {
                    selectModelKinds = new SelectModelKinds();
                    selectModelKinds.initCreateDiagramWindow(parameter, Toolbox);
                    // Show is not modal, so the finally block turns BatchAppend off as soon as the
                    // window appears, not when it closes.
                    selectModelKinds.Show();
                }
            }
            catch (Exception exception)
            {
                Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + exception.Message + " !!");
            }
            finally
            {
                BatchAppend = false;
                Logger.Info(">>> " + Info.GetCurrentMethod() + " ");
            }
            
        }
        private void OnGoTo(string parameter)
        {
            // The parameter string is parsed into level and viewpoint; the package found is used
            // only to decide whether to show the message.
            var transformParams = new TransformParams(parameter);
            EA.Package diagram = ModelElementLogic.FindViewInLevel(Repository, Toolbox, transformParams.Level, transformParams.Viewpoint);
            if (diagram == null)
            {
                System.Windows.Forms.MessageBox.Show("Please first create suitable Model Structure!");
            }
        }

        private void OnAllocateItems(string parameter)
        {

            try
            {
                BatchAppend = true;
                // Builds the core transform parameters from the command string, with true as the
                // second argument.
                var transformParams = new Toolbox.Core.Model.TransformBaseParams(parameter, true);
                // Allocation crawls down the levels; OnRefineItems makes the same call crawling
                // up. Both pass the raw LevelSettings setting string.
                Toolbox.AddIn.Core.TransformItems(transformParams, global::Toolbox.Core.Model.CrawlStrategy.Down,
                    Toolbox.AddIn.GetAddInSetting("LevelSettings", ""));
            }
            catch (Exception exception)
            {
                Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + exception.Message + " !!");
            }
            finally
            {
                BatchAppend = false;
                Logger.Info(">>> " + Info.GetCurrentMethod() + " ");
            }

        }

        private void OnRefineItems(string parameter)
        {
            try
            {
                BatchAppend = true;
                // Sets a static pattern on the core logic before the transform, so it also applies
                // to any later core calls. It matches a leading "R" and one digit and captures the
                // digit; for example "R3 Function" captures "3".
                global::Toolbox.Core.Logic.CoreElementLogic.LevelIdRegEx = @"^R(\d)";

                var transformParams = new Toolbox.Core.Model.TransformBaseParams(parameter, true);
                Toolbox.AddIn.Core.TransformItems(transformParams, global::Toolbox.Core.Model.CrawlStrategy.Up,
                    Toolbox.AddIn.GetAddInSetting("LevelSettings", ""));

            }
            catch (Exception exception)
            {
                Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + exception.Message + " !!");
            }
            finally
            {
                BatchAppend = false;
                Logger.Info(">>> " + Info.GetCurrentMethod() + " ");
            }
        }

        private void OnMachineCode(string parameter)
        {
            // The export runs in the constructor; the handler only logs afterwards.
            new ExportMachineCode(Repository);
            Logger.Info(">>> " + Toolbox.Info.GetCurrentMethod() + " ");
        }

        private void OnAbout(string parameter)
        {
            // Shown modally, with the version read from the assembly information.
            var aboutForm = new AboutForm("RAMI Toolbox",
                                     "The RAMI Toolbox is a MDG Technology which helps building RAMI 4.0 Models.",
                                     $"Version: {Info.AssemblyVersion}",
                                     "contact@toolbox.example",
                                     "Jane Doe, John Roe & Max Mustermann",
                                     Properties.Resources.RAMI_Icon);
            aboutForm.ShowDialog();
        }
        private void OnGenerateProperLayer(string param)
        {
            try
            {
                BatchAppend = true;
                // A parameter that is not an integer ends the command at once; the finally block
                // still resets BatchAppend and logs.
                if (!int.TryParse(param, out int index))
                {
                    return;
                }
                var diag = Repository.GetCurrentDiagram();
                if (diag == null)
                {
                    return;
                }

                var matrixType = "";
                // Indexes 1 to 6 choose a matrix type directly; any other number, such as 0 or 7,
                // asks the user through the selection form, and cancelling it ends the command.
                if (index < 1 || index > 6)
                {
                    var frm = new SelectMatrixForm();
                    if (frm.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    matrixType = frm.MatrixType;
                }
                else
                {
                    // Picks by position in the viewpoint-to-type map, so index 1 takes its first
                    // entry and index 6 its sixth.
                    matrixType = _diagMatrixType.ElementAt(index - 1).Value;
                }

                var existingMatrixType = global::Toolbox.Core.Logic.MatrixLogic.CheckForExistingMatrix(Repository, diag.DiagramGUID);

                // An empty type means the diagram has no matrix yet.
                if (existingMatrixType != "")
                {
                    // Clear names are looked up only for the confirmation text; the raw types are
                    // what get removed and created.
                    _matrixTypeClearname.TryGetValue(existingMatrixType, out string currentMatrixType);
                    _matrixTypeClearname.TryGetValue(matrixType, out string newMatrixType);
                    if (string.IsNullOrEmpty(currentMatrixType) )
                    {
                        // When no clear name is known for the existing matrix, the raw type is
                        // shown instead.
                        currentMatrixType = existingMatrixType;
                    }
                    // The replace prompt and the removal happen only when the new type has a clear
                    // name. With no clear name for the new type, the old matrix stays and creation
                    // goes ahead without asking.
                    if (!string.IsNullOrEmpty(currentMatrixType) && !string.IsNullOrEmpty(newMatrixType))
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format(Resources.MessageMatrixActive, currentMatrixType));
                        sb.AppendLine(string.Format(Resources.MessageMatrixReplace, newMatrixType));
                        
                        // Answering No leaves the diagram as it was.
                        if (System.Windows.MessageBox.Show(sb.ToString(), Resources.MessageMatrixTitle, MessageBoxButton.YesNo) ==
                            MessageBoxResult.No)
                        {
                            return;
                        }

                        global::Toolbox.Core.Logic.MatrixLogic.RemoveExistingMatrixFromDiagram(Repository, diag.DiagramID, diag.DiagramGUID);
                    }
                }
                // The diagram is closed before the matrix is written and opened again afterwards,
                // so the open view reloads and shows the new matrix.
                Repository.CloseDiagram(diag.DiagramID);
                global::Toolbox.Core.Logic.MatrixLogic.CreateMatrixInDiagram(Repository, diag, matrixType);
                Repository.OpenDiagram(diag.DiagramID);

            }
            catch (Exception e)
            {
                Logger.Error("!! Exception at " + Info.GetCurrentMethod() + ": " + e.Message + " !!");
            }
            finally
            {
                BatchAppend = false;
                Logger.Info(">>> " + Info.GetCurrentMethod() + " ");
            }

        }
    }
}
