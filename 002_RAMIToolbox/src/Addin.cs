#pragma warning disable 1591

namespace RAMIToolbox {
    using System;
    using System.Runtime.InteropServices;
    using Toolbox.Core.Interfaces;
    using Toolbox.Core.Helpers;
    using Toolbox.Core.Model;
    
    
    /// <summary>
    /// Provides Info, core and startup functionalities
    /// </summary>
    [GuidAttribute("C3ED7AE7-3AFD-470A-BB0C-CF9B2BA09CF3")]
    [ComVisible(true)]
    public partial class Addin : System.MarshalByRefObject, IToolboxInfo, IStepThroughDockableHost {
        
        private readonly RAMIToolbox.Logic.CommandHandlerLogic _commandHandler;
        
        private System.Collections.Generic.List<string> menuFunctions = new System.Collections.Generic.List<string>(MenuCommands);
        
        /// <summary>
        /// Maps layer package names, matched exactly, to the one-letter code used in step-through
        /// state keys.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> ViewPackageNameToParameter = new System.Collections.Generic.Dictionary<string, string>() {
            { "Business Layer", "b" },
            { "Function Layer", "f" },
            { "Information Layer", "i" },
            { "Communication Layer", "c" },
            { "Integration Layer", "g" },
            { "Asset Layer", "a" }
        };
        
        /// <summary>
        /// Package stereotypes recognised as levels. Matching is exact and case-sensitive, and the
        /// result is lowercased when building a key.
        /// </summary>
        private static readonly System.Collections.Generic.List<string> LevelStereotypes = new System.Collections.Generic.List<string>() {
            "CW", "EN", "WU", "WS", "CD", "DE", "PR"
        };
        
        public Addin() {
            // The core is created first. Info and the command handler come afterwards, and the
            // handler receives this fully built add-in.
            this._core = new Toolbox.Core.AddinBase(this);
            this.Info = new AssemblyInfo(this.GetType().Assembly);
            this._commandHandler = new RAMIToolbox.Logic.CommandHandlerLogic(this);
        }
        
        /// <summary>
        /// The add-in serves as its own IToolboxAddin for code that only holds the info interface.
        /// </summary>
        public IToolboxAddin AddIn {
            get {
                return this;
            }
        }
        
        /// <summary>
        /// The add-in hosts its own step-through dockable.
        /// </summary>
        public IStepThroughDockableHost DockableHost {
            get {
                return this;
            }
        }

        /// <summary>
        /// Classic Logger for the whole add-in.
        /// </summary>
        public Logger Logger { get; set; } = new Logger();

        /// <summary>
        /// The stability of the current add-in.
        /// </summary>
        public StabilityTypes Stability { get; set; }
        
        /// <summary>
        /// This class provides access to assembly information.
        /// </summary>
        public AssemblyInfo Info { get; set; }

        /// <summary>
        /// Returns the path of the mdg export file.
        /// </summary>
        public string MdgTechnologyPath {
            get {
                // The MDG technology file is expected beside the add-in assembly.
                return System.IO.Path.Combine(Info.AssemblyDirectory, "RAMI-Toolbox.xml");
            }
        }
        
        /// <summary>
        /// Returns the path of the reference data file.
        /// </summary>
        public string ReferenceDataPath {
            get {
                // The reference data file is expected beside the add-in assembly.
                return System.IO.Path.Combine(Info.AssemblyDirectory, "Reference Data.xml");
            }
        }
        
        /// <summary>
        /// Returns the shortname of the current add-in.
        /// </summary>
        public string AddinShortName { get; } = "RAMI";
        
        /// <summary>
        /// Enable/Disable commands (used in the context menu and main menu gui components).
        /// </summary>
        /// <param name="command">Command Enumeration name.</param>
        /// <returns>Enable status</returns>
        public bool IsItemEnabled(string command) {
            return _commandHandler.IsCommandEnabled(command);
        }
        
        /// <summary>
        /// Show/Hide commands (used in the context menu and main menu gui components).
        /// </summary>
        /// <param name="command">Command Enumeration name.</param>
        /// <returns>Enable status</returns>
        public bool IsItemVisible(string command) {
            return _commandHandler.IsCommandVisible(command);
        }
        
        /// <summary>
        /// Executes a command with the given name.
        /// </summary>
        /// <param name="command">Command Enumeration name.</param>
        public void ExecuteCommand(string command, string parameter) {
            // Unlike EA_MenuClick, the parameter is passed through.
            _commandHandler.ExecuteCommand(command, parameter);
        }
        
        /// <summary>
        /// Get the title of the stepthrough window
        /// </summary>
        public string DockableTitle { get; } = RAMIToolbox.Properties.Resources.DockableTitle;

        /// <summary>
        /// Get the path of the configuration for the stepthrough window
        /// </summary>
        public string DockableConfigPath {
            get {
                // Without a "StepThroughConfig" setting, the default file next to the assembly is
                // used.
                return System.IO.Path.Combine(Info.AssemblyDirectory, GetAddInSetting("StepThroughConfig", "RAMIStepThrough.xml"));
            }
        }
        
        /// <summary>
        /// Get or set the dockable window for the stepthrough window
        /// </summary>
        public IStepThroughDockable Dockable { get; set; }
        
        /// <summary>
        /// The handle for the EA App.
        /// </summary>
        public EA.App App {
            get {
                return this._core.App;
            }
            set {
                this._core.App = value;
            }
        }
        
        /// <summary>
        /// Toolbox addin core.
        /// </summary>
        public IToolboxCore Core {
            get {
                return this._core;
            }
        }
        
        /// <summary>
        /// Is called when the active repository is changed.
        /// </summary>
        public event System.EventHandler ActiveRepositoryChanged {
            // Subscriptions are forwarded to the core, which raises the event.
            add {
                this._core.ActiveRepositoryChanged += value;
            }
            remove {
                this._core.ActiveRepositoryChanged -= value;
            }
        }
        
        /// <summary>
        /// Raising this event is left to subscribers of the core. Nothing in this class invokes it.
        /// </summary>
        public event System.EventHandler ActiveDiagramChanged;
        
        /// <summary>
        /// Gets a addin setting (AddIn.config, Appsettings section).
        /// </summary>
        /// <param name="setting">Setting name</param>
        /// <param name="defaultValue">Default value if setting was not found</param>
        /// <returns>The value of the setting.</returns>
        public string GetAddInSetting(string setting, string defaultValue) {
            // Settings are read through the core, so the add-in and core share one configuration
            // source.
            return ((IToolboxAddin)(this._core)).GetAddInSetting(setting, defaultValue);
        }
        
        /// <summary>
        /// Gets called to retrieve additional menu items.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        /// <param name="location">The GUI component this menu item will be added to.</param>
        /// <param name="menuName">The name of the menu.</param>
        /// <returns>An array of menu items with trail position character</returns>
        public object EA_GetMenuItems(EA.Repository repository, string location, string menuName) {
            repository.GetTreeSelectedPackage();
            object currentElement;
            repository.GetTreeSelectedItem( out currentElement);
            // An empty menuName asks for the top-level entry, which is the header, so the add-in's
            // commands appear as a submenu.
            if ((menuName == "")) {
                return Properties.Resources.MenuHeader;
            }
            else {
                // Requests for any menu other than the header get no items.
                if ((menuName != Properties.Resources.MenuHeader)) {
                    return "";
                }
                else {
                    System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
                    // Iterate through the inner list
                    foreach (string item in this.menuFunctions) {
                        if (_commandHandler.IsCommandVisible(item)) {
                            items.AddRange(new string[] {item});
                        }
                    }
                    this.Logger.Debug(string.Format(">>> {0}: {1}", this.Info.GetCurrentMethod(), items), true);
                    return items.ToArray();
                }
            }
        }
        
        /// <summary>
        /// Gets called to check the menu passed does exist and to verify the enabledness.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        /// <param name="location">The GUI component this menu item will be added to.</param>
        /// <param name="menuName">The name of the menu.</param>
        /// <param name="itemName">The name of the menu item.</param>
        /// <param name="isEnabled">Control enabledness.</param>
        /// <param name="isChecked">Control checked status.</param>
        public void EA_GetMenuState(EA.Repository repository, string location, string menuName, string itemName, ref bool isEnabled, ref bool isChecked) {
            
            this.Logger.Debug((">>> " 
                            + (this.Info.GetCurrentMethod() + (" Menu: " + itemName))), true);
            // Only enabledness is set here. isChecked is left as passed in.
            isEnabled = this._commandHandler.IsCommandEnabled(itemName);
        }
        
        /// <summary>
        /// Gets called when a menu item is clicked.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        /// <param name="location">The GUI component this menu item will be added to.</param>
        /// <param name="menuName">The name of the menu.</param>
        /// <param name="itemName">The name of the menu item.</param>
        public void EA_MenuClick(EA.Repository repository, string location, string menuName, string itemName) {
            this.Logger.Info((">>> " 
                            + (this.Info.GetCurrentMethod() + (" Menu: " + itemName))), true);
            // Menu clicks always run the command with an empty parameter.
            this._commandHandler.ExecuteCommand(itemName, "");
        }
        
        /// <summary>
        /// Gets called when all addins are loaded successfully.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        public void EA_OnPostInitialized(EA.Repository repository) {
            // The step-through dockable is registered before the core runs its own
            // post-initialisation.
            this._core.RegisterStepThroughDockable(this);
            ((IToolboxAddin)(this._core)).EA_OnPostInitialized(repository);
        }
        
        /// <summary>
        /// Gets called when a connection to the addin occurs.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        /// <returns>String indicating the status of the connection</returns>
        public string EA_Connect(EA.Repository repository) {
            // The connection status string comes entirely from the core.
            return ((IToolboxAddin)(this._core)).EA_Connect(repository);
        }
        
        /// <summary>
        /// Triggered when EA first access the addin to obtain a list of supported technologies
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        /// <returns>Returns the specification of the custom technologies this addin supports, as a fully qualified path to an XML file containing the technology details (i.e. extension MDG or MDZ).</returns>
        public object EA_OnInitializeTechnologies(EA.Repository repository) {
            // The technology file path is supplied by the core.
            return ((IToolboxAddin)(this._core)).EA_OnInitializeTechnologies(repository);
        }
        
        /// <summary>
        /// Gets called when a model inside EA is loaded.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        public void EA_FileOpen(EA.Repository repository) {
            System.Collections.Generic.List<string> results = new System.Collections.Generic.List<string>();
            // LevelSettings holds entries such as "X=guid1;Y=null", split first on ';' and then on
            // '='. An entry with "null" is skipped. An entry without '=' makes Pair[1] throw,
            // which the catch below swallows, so only that entry is skipped.
            string[] levels = AddIn.GetAddInSetting("LevelSettings", "").Split(';');
            foreach (string level in levels) {
                string[] Pair = level.Split('=');
                try {
                    if ((Pair[1] != "null")) {
                        EA.Package EAPackage = repository.GetPackageByGuid(Pair[1]);
                        // Only the first child package with stereotype "Interop Layers" is
                        // searched. The level package's own stereotype is passed on with it.
                        foreach (EA.Package package in EAPackage.Packages) {
                            if ((package.StereotypeEx == "Interop Layers")) {
                                RAMIToolbox.Logic.ModelElementLogic.findPackagebyStereotype(ref results, package, EAPackage.StereotypeEx, "");
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception) {
                }
            }
            // The step-through window is reloaded from the SPES configuration with the collected
            // package results before the core handles the file-open event. An empty results list
            // still triggers the reload.
            AddIn.Core.UpdateStepThroughDockable(System.IO.Path.Combine(Info.AssemblyDirectory, AddIn.GetAddInSetting("StepThroughSPESConfig", "RAMIStepThroughSPES.xml")), results);
            ((IToolboxAddin)(this._core)).EA_FileOpen(repository);
        }
        
        /// <summary>
        /// Gets called when a new model is created, before it is shown.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        public void EA_FileNew(EA.Repository repository) {
            ((IToolboxAddin)(this._core)).EA_FileNew(repository);
        }
        
        /// <summary>
        /// Gets called when the EA model is closed.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        public void EA_FileClose(EA.Repository repository) {
            ((IToolboxAddin)(this._core)).EA_FileClose(repository);
        }
        
        /// <summary>
        /// Gets called after a diagram is opened
        /// </summary>
        /// <param name="repository">EA current session</param>
        public void EA_OnPostOpenDiagram(EA.Repository repository, int diagramId) {
            this._commandHandler.IsCurrentDiagramOpen = true;
            repository.GetContextItemType();
            EA.Diagram diag = repository.GetDiagramByID(diagramId);
            EA.Package parentPackage = repository.GetPackageByID(diag.PackageID);
            string activeLevel = "";
            string activeParameter = "";
            // This walks up from the diagram's package towards the root. The layer is overwritten
            // by any ancestor match until both are set; the level is the innermost one. It stops
            // as soon as both are non-empty, or when no parent can be resolved.
            do {
                if ((parentPackage != null)) {
                    if (ViewPackageNameToParameter.ContainsKey(parentPackage.Name)) {
                        activeParameter = ViewPackageNameToParameter[parentPackage.Name];
                    }
                    if (activeLevel == "" && LevelStereotypes.Contains(parentPackage.StereotypeEx)) {
                        activeLevel = parentPackage.StereotypeEx;
                    }
                }
                if ((activeLevel != "" 
                            && (activeParameter != ""))) {
                    break;
                }
                // Any exception from resolving the parent, as at the model root, ends the walk
                // rather than escaping the event handler.
                try {
                    parentPackage = repository.GetPackageByID(parentPackage.ParentID);
                }
                catch {
                    parentPackage = null;
                }
                if ((parentPackage == null)) {
                    break;
                }
            }
            while (true);
            // The state key is the lowercased level, the layer letter, then "Desc". For example, a
            // diagram inside a "Function Layer" package below a package with stereotype "WS" gives
            // "wsfDesc". If neither is found, the key is just "Desc", and with only one found it
            // is "wsDesc" or "fDesc".
            _core.changeItemState(activeLevel.ToLower() + activeParameter + "Desc");
        }
        
        /// <summary>
        /// Gets called after a diagram is closed.
        /// </summary>
        /// <param name="repository">EA current session</param>
        /// <param name="diagramId">ID of the diagram.</param>
        public void EA_OnPostCloseDiagram(EA.Repository repository, int diagramId) {
            this._commandHandler.IsCurrentDiagramOpen = false;
            ((IToolboxAddin)(this._core)).EA_OnPostCloseDiagram(repository, diagramId);
        }
        
        /// <summary>
        /// Gets called when a new diagram is added.
        /// </summary>
        /// <param name="repository">The EA Api for the Enterprise architect model.</param>
        /// <param name="info">The NewDiagram Structure, containing the necessary information (DiagramID, PackageID)</param>
        /// <returns>Whether the event has been handled.</returns>
        public bool EA_OnPostNewDiagram(EA.Repository repository, EA.EventProperties info) {
            System.Collections.Generic.List<string> results = new System.Collections.Generic.List<string>();
            // Same LevelSettings parsing as in EA_FileOpen. Malformed or unresolved entries are
            // skipped individually by the catch.
            string[] levels = AddIn.GetAddInSetting("LevelSettings", "").Split(';');
            foreach (string level in levels) {
                string[] Pair = level.Split('=');
                try {
                    if ((Pair[1] != "null")) {
                        EA.Package EAPackage = repository.GetPackageByGuid(Pair[1]);
                        foreach (EA.Package package in EAPackage.Packages) {
                            if ((package.StereotypeEx == "Interop Layers")) {
                                RAMIToolbox.Logic.ModelElementLogic.findPackagebyStereotype(ref results, package, EAPackage.StereotypeEx, "");
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception) {
                }
            }
            // Refreshes the step-through window so that a newly added diagram is reflected before
            // the core handles the event.
            AddIn.Core.UpdateStepThroughDockable(System.IO.Path.Combine(Info.AssemblyDirectory, AddIn.GetAddInSetting("StepThroughSPESConfig", "RAMIStepThroughSPES.xml")), results);
            // The core's return value decides whether the event counts as handled.
            return ((IToolboxAddin)(this._core)).EA_OnPostNewDiagram(repository, info);
        }
        
        /// <summary>
        /// Gets called after a new element was added to a diagram.
        /// </summary>
        /// <param name="repository">EA current session</param>
        /// <param name="info">NewElements structure, containing the necessary information (ElementID, DiagramID, PosX, PosY)</param>
        public void EA_OnPostNewElement(EA.Repository repository, EA.EventProperties info) {
            try {
                // The first event property holds the ID of the element just added.
                EA.Element newElement = repository.GetElementByID(info.Get(0).Value);
                // Only elements with stereotype "relation", "concept" or "property" prompt for an
                // AutomationML class. All other elements pass through untouched.
                switch (newElement.Stereotype) {
                    case "relation":
                        RAMIToolbox.BaseGUI.ChooseValuefromListForm relationform = new RAMIToolbox.BaseGUI.ChooseValuefromListForm(Model.AMLConstants.AMLInterfaceClasses, newElement, true);
                        relationform.ShowDialog();
                        relationform.Dispose();
                        break;
                    case "concept":
                        RAMIToolbox.BaseGUI.ChooseValuefromListForm roleform = new RAMIToolbox.BaseGUI.ChooseValuefromListForm(Model.AMLConstants.AMLRoleClasses, newElement, true);
                        roleform.ShowDialog();
                        roleform.Dispose();
                        // A new concept gets its own composite diagram named after it.
                        EA.Diagram newCCCDiag = newElement.Diagrams.AddNew(newElement.Name, "RAMI Diagrams::DIAMOND Common Concept Model");
                        // The diagram is saved before its GUID is used to link it as the element's
                        // composite diagram.
                        newCCCDiag.Update();
                        newElement.SetCompositeDiagram(newCCCDiag.DiagramGUID);
                        newElement.Update();
                        // The concept is then placed on its own composite diagram. ElementID is
                        // set after AddNew and before Update so the object is stored with the
                        // element attached.
                        EA.DiagramObject diagobj = newCCCDiag.DiagramObjects.AddNew("", "");
                        diagobj.ElementID = newElement.ElementID;
                        diagobj.Update();
                        // Open diagrams are refreshed so the new composite link and diagram object
                        // show immediately.
                        repository.RefreshOpenDiagrams(true);
                        break;
                    case "property":
                        RAMIToolbox.BaseGUI.ChooseValuefromListForm attrform = new RAMIToolbox.BaseGUI.ChooseValuefromListForm(Model.AMLConstants.AMLAttributeTypes, newElement, true);
                        attrform.ShowDialog();
                        attrform.Dispose();
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception exception) {
                this.Logger.Error("!! Exception at " + this.Info.GetCurrentMethod() + ": " + exception.Message + " !!");
            }
        }
        
        /// <summary>
        /// Gets called when the active tab in a diagram is changed.
        /// </summary>
        /// <param name="repository">EA current session</param>
        /// <param name="tabName">Name of the new active document tab.</param>
        /// <param name="diagramId">ID of the diagram.</param>
        public void EA_OnTabChanged(EA.Repository repository, string tabName, int diagramId) {
            this._commandHandler.IsCurrentDiagramOpen = (diagramId != 0);
            if ((repository.GetCurrentDiagram() != null)) {
                EA.Diagram diag = repository.GetCurrentDiagram();
                EA.Package parentPackage = repository.GetPackageByID(diag.PackageID);
                string activeLevel = "";
                string activeParameter = "";
                // This upward walk matches the one in EA_OnPostOpenDiagram. Keep the two in step
                // so that switching tabs and opening a diagram select the same step-through item.
                do {
                    if ((parentPackage != null)) {
                        if (ViewPackageNameToParameter.ContainsKey(parentPackage.Name)) {
                            activeParameter = ViewPackageNameToParameter[parentPackage.Name];
                        }
                        if (activeLevel == "" && LevelStereotypes.Contains(parentPackage.StereotypeEx)) {
                            activeLevel = parentPackage.StereotypeEx;
                        }
                    }
                    if ((activeLevel != "" 
                                && (activeParameter != ""))) {
                        break;
                    }
                    try {
                        parentPackage = repository.GetPackageByID(parentPackage.ParentID);
                    }
                    catch {
                        parentPackage = null;
                    }
                    if ((parentPackage == null)) {
                        break;
                    }
                }
                while (true);
                // Builds the same key as on opening a diagram, e.g. "wsfDesc" for a "Function
                // Layer" package under a "WS" level.
                _core.changeItemState(activeLevel.ToLower() + activeParameter + "Desc");
            }
            ((IToolboxAddin)(this._core)).EA_OnTabChanged(repository, tabName, diagramId);
        }
        
        /// <summary>
        /// Gets called when the active add-in is disabled.
        /// </summary>
        public void EA_Disconnect() {
            ((IToolboxAddin)(this._core)).EA_Disconnect();
        }
        
        /// <summary>
        /// Returning null gives this remoted object an unlimited lease, so it is not disconnected
        /// while Enterprise Architect holds it.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags=System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService() {
            return null;
        }
    }
}
