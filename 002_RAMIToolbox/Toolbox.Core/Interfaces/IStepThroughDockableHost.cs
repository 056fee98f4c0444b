namespace Toolbox.Core.Interfaces
{
    /// <summary>
    /// The add-in side of the step-through window: its title and step file, and the commands the
    /// steps run.
    /// </summary>
    public interface IStepThroughDockableHost
    {
        string DockableTitle { get; }

        /// <summary>
        /// Full path of the step file shown when the window is created.
        /// </summary>
        string DockableConfigPath { get; }

        /// <summary>
        /// The window, set by the core once the host has created it.
        /// </summary>
        IStepThroughDockable Dockable { get; set; }

        bool IsItemEnabled(string command);

        bool IsItemVisible(string command);

        void ExecuteCommand(string command, string parameter);
    }
}
