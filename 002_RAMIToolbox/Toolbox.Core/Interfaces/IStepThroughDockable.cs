using System.Collections.Generic;

namespace Toolbox.Core.Interfaces
{
    /// <summary>
    /// The step-through window.
    /// </summary>
    public interface IStepThroughDockable
    {
        IStepThroughDockableHost Host { get; set; }

        /// <summary>
        /// Shows the steps of the file; a null pair list shows every step.
        /// </summary>
        void LoadSteps(string configPath, List<string> levelLayerPairs);

        /// <summary>
        /// Marks the step with the given key, e.g. "wsfDesc", and refreshes the shown and enabled
        /// state of the steps.
        /// </summary>
        void ChangeItemState(string key);
    }
}
