using System.Collections.Generic;
using Toolbox.Core.Model;

namespace Toolbox.Core.Interfaces
{
    /// <summary>
    /// Services of the core for the add-in's commands.
    /// </summary>
    public interface IToolboxCore
    {
        /// <summary>
        /// Loads the steps of the given step-through file into the dockable, all steps shown.
        /// </summary>
        void UpdateStepThroughDockable(string configPath);

        /// <summary>
        /// Loads the steps of the given file; steps bound to a level and layer are shown only when
        /// their "LEVEL,Layer Name" pair is in the list.
        /// </summary>
        void UpdateStepThroughDockable(string configPath, List<string> levelLayerPairs);

        /// <summary>
        /// Carries the items of a level's layer package into the level below (Down) or above (Up).
        /// levelSettings is "CW=&lt;guid&gt;;EN=&lt;guid or null&gt;;…".
        /// </summary>
        void TransformItems(TransformBaseParams parameters, CrawlStrategy strategy, string levelSettings);

        /// <summary>
        /// Writes the values, joined by the separator, to AddIn.config.
        /// </summary>
        void SetAddInSetting(string setting, string[] values, string separator);

        /// <summary>
        /// Reads a setting from AddIn.config and splits it at the separator.
        /// </summary>
        string[] GetAddInSetting(string setting, string defaultValue, string separator);
    }
}
