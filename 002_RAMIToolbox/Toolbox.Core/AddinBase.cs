using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Toolbox.Core.BaseGUI;
using Toolbox.Core.Events;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Logic;
using Toolbox.Core.Model;

namespace Toolbox.Core
{
    /// <summary>
    /// The core of an add-in: handles the host events the add-in forwards, keeps the add-in's
    /// settings, the step-through window and the transformations between levels.
    /// </summary>
    public class AddinBase : IToolboxCore, IToolboxAddin
    {
        private readonly IToolboxInfo _toolbox;
        private IStepThroughDockableHost _dockableHost;
        private string _stepThroughPath;
        private List<string> _levelLayerPairs;

        /// <summary>
        /// The add-in passes itself as its info; Info may be set after this constructor.
        /// </summary>
        public AddinBase(IToolboxInfo toolbox)
        {
            _toolbox = toolbox;
        }

        public EA.App App { get; set; }

        public IToolboxCore Core
        {
            get { return this; }
        }

        public event EventHandler ActiveRepositoryChanged;

        private EA.Repository Repository
        {
            get { return App?.Repository; }
        }

        /// <summary>
        /// AddIn.config beside the add-in's assembly, read as it is when asked (Info is set after
        /// the core is built).
        /// </summary>
        private string ConfigPath
        {
            get { return Path.Combine(_toolbox.Info.AssemblyDirectory, "AddIn.config"); }
        }

        #region Settings

        string IToolboxAddin.GetAddInSetting(string setting, string defaultValue)
        {
            var entry = OpenConfig().AppSettings.Settings[setting];
            return entry != null ? entry.Value : defaultValue;
        }

        public string[] GetAddInSetting(string setting, string defaultValue, string separator)
        {
            return ((IToolboxAddin)this).GetAddInSetting(setting, defaultValue).Split(new[] { separator }, StringSplitOptions.None);
        }

        public void SetAddInSetting(string setting, string[] values, string separator)
        {
            var config = OpenConfig();
            var value = string.Join(separator, values);
            if (config.AppSettings.Settings[setting] == null)
            {
                config.AppSettings.Settings.Add(setting, value);
            }
            else
            {
                config.AppSettings.Settings[setting].Value = value;
            }
            config.Save(ConfigurationSaveMode.Modified);
        }

        private Configuration OpenConfig()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = ConfigPath };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        #endregion

        #region Step-through window

        /// <summary>
        /// Remembers the add-in as host of the step-through window; the window is created as soon
        /// as a repository is there.
        /// </summary>
        public void RegisterStepThroughDockable(IStepThroughDockableHost host)
        {
            _dockableHost = host;
            CreateStepThroughDockable();
        }

        public void UpdateStepThroughDockable(string configPath)
        {
            UpdateStepThroughDockable(configPath, null);
        }

        public void UpdateStepThroughDockable(string configPath, List<string> levelLayerPairs)
        {
            _stepThroughPath = configPath;
            _levelLayerPairs = levelLayerPairs;
            _dockableHost?.Dockable?.LoadSteps(configPath, levelLayerPairs);
        }

        /// <summary>
        /// Marks the step with the given key in the step-through window, e.g. "wsfDesc".
        /// </summary>
        public void changeItemState(string key)
        {
            _dockableHost?.Dockable?.ChangeItemState(key);
        }

        private void CreateStepThroughDockable()
        {
            if (_dockableHost == null || _dockableHost.Dockable != null || Repository == null)
            {
                return;
            }
            var dockable = Repository.AddWindow(_dockableHost.DockableTitle, typeof(StepThroughDockable).FullName) as IStepThroughDockable;
            if (dockable == null)
            {
                _toolbox.Logger.Error("!! Step-through window could not be created !!");
                return;
            }
            dockable.Host = _dockableHost;
            _dockableHost.Dockable = dockable;
            // Steps given before the window existed are shown now, else the host's default file.
            dockable.LoadSteps(_stepThroughPath ?? _dockableHost.DockableConfigPath, _levelLayerPairs);
        }

        #endregion

        #region Host events

        string IToolboxAddin.EA_Connect(EA.Repository repository)
        {
            SetRepository(repository);
            return "a string";
        }

        void IToolboxAddin.EA_Disconnect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Hands the host the fully qualified path of the add-in's MDG technology file.
        /// </summary>
        object IToolboxAddin.EA_OnInitializeTechnologies(EA.Repository repository)
        {
            return _toolbox.MdgTechnologyPath;
        }

        void IToolboxAddin.EA_OnPostInitialized(EA.Repository repository)
        {
            SetRepository(repository);
            CreateStepThroughDockable();
        }

        void IToolboxAddin.EA_FileOpen(EA.Repository repository)
        {
            SetRepository(repository);
            CreateStepThroughDockable();
            OnActiveRepositoryChanged(true);
        }

        void IToolboxAddin.EA_FileNew(EA.Repository repository)
        {
            SetRepository(repository);
            CreateStepThroughDockable();
            OnActiveRepositoryChanged(true);
        }

        void IToolboxAddin.EA_FileClose(EA.Repository repository)
        {
            OnActiveRepositoryChanged(false);
        }

        void IToolboxAddin.EA_OnPostCloseDiagram(EA.Repository repository, int diagramId)
        {
            _toolbox.Logger.Debug(">>> diagram closed: " + diagramId);
        }

        /// <summary>
        /// The core leaves new diagrams as they are: not handled.
        /// </summary>
        bool IToolboxAddin.EA_OnPostNewDiagram(EA.Repository repository, EA.EventProperties info)
        {
            return false;
        }

        void IToolboxAddin.EA_OnTabChanged(EA.Repository repository, string tabName, int diagramId)
        {
            _toolbox.Logger.Debug(">>> tab changed: " + tabName);
        }

        private void SetRepository(EA.Repository repository)
        {
            if (repository != null && Repository != repository)
            {
                App = new EA.App(repository);
            }
        }

        private void OnActiveRepositoryChanged(bool isOpen)
        {
            ActiveRepositoryChanged?.Invoke(this, new ActiveRepositoryChangedEventArgs(isOpen));
        }

        #endregion

        #region Transformation

        /// <summary>
        /// Carries the items of a level's layer into the next configured level down (Down) or up
        /// (Up) of the level settings "CW=&lt;guid&gt;;EN=null;…" ("null" levels are passed over): each
        /// element directly in the layer package of the
        /// source level gets a counterpart with the same name, type and stereotype in the
        /// same-named layer package of the target level, linked to it by a «trace» connector when
        /// asked. Elements whose name is already there are skipped.
        /// </summary>
        public void TransformItems(TransformBaseParams parameters, CrawlStrategy strategy, string levelSettings)
        {
            if (!parameters.Initialized)
            {
                _toolbox.Logger.Info(">>> TransformItems: no level and layer given");
                return;
            }

            var levels = OrderLevels(levelSettings);
            var index = levels.FindIndex(level => level.Key == parameters.Level);
            var targetIndex = strategy == CrawlStrategy.Down ? index + 1 : index - 1;
            if (index < 0 || targetIndex < 0 || targetIndex >= levels.Count)
            {
                _toolbox.Logger.Info(">>> TransformItems: no level " + strategy + " of " + parameters.Level);
                return;
            }

            var source = FindLayerPackage(levels[index].Value, parameters.Layer);
            var target = FindLayerPackage(levels[targetIndex].Value, parameters.Layer);
            if (source == null || target == null)
            {
                _toolbox.Logger.Info(">>> TransformItems: layer " + parameters.Layer + " missing");
                return;
            }

            // The collections are re-read, so items added since they were first read are seen.
            source.Elements.Refresh();
            target.Elements.Refresh();
            var existing = target.Elements.Cast<EA.Element>().Select(e => e.Name).ToList();
            foreach (EA.Element origin in source.Elements.Cast<EA.Element>().ToList())
            {
                if (existing.Contains(origin.Name))
                {
                    continue;
                }
                EA.Element item = target.Elements.AddNew(origin.Name, origin.Type);
                item.Stereotype = origin.Stereotype;
                item.Update();
                if (parameters.TraceToOrigin)
                {
                    EA.Connector trace = item.Connectors.AddNew("", "Abstraction");
                    trace.Stereotype = "trace";
                    trace.SupplierID = origin.ElementID;
                    trace.Update();
                    item.Connectors.Refresh();
                }
            }
            target.Elements.Refresh();
        }

        /// <summary>
        /// The configured levels ("null" entries left out) in order: by the number of
        /// CoreElementLogic.LevelIdRegEx when every key matches it, else as listed.
        /// </summary>
        private static List<KeyValuePair<string, string>> OrderLevels(string levelSettings)
        {
            var levels = levelSettings.Split(';')
                .Select(entry => entry.Split('='))
                .Where(pair => pair.Length == 2 && pair[1] != "null" && pair[1] != "")
                .Select(pair => new KeyValuePair<string, string>(pair[0].Trim(), pair[1].Trim()))
                .ToList();
            var regex = new System.Text.RegularExpressions.Regex(CoreElementLogic.LevelIdRegEx);
            if (levels.Count > 0 && levels.All(level => regex.IsMatch(level.Key)))
            {
                levels = levels.OrderBy(level => int.Parse(regex.Match(level.Key).Groups[1].Value)).ToList();
            }
            return levels;
        }

        /// <summary>
        /// The layer package of a level: under the level package's "Interop Layers" package.
        /// </summary>
        private EA.Package FindLayerPackage(string levelGuid, string layer)
        {
            var level = Repository.GetPackageByGuid(levelGuid);
            level.Packages.Refresh();
            foreach (EA.Package interop in level.Packages)
            {
                if (interop.StereotypeEx == "Interop Layers")
                {
                    interop.Packages.Refresh();
                    return interop.Packages.Cast<EA.Package>().FirstOrDefault(p => p.Name == layer);
                }
            }
            return null;
        }

        #endregion
    }
}
