using System;

namespace Toolbox.Core.Interfaces
{
    /// <summary>
    /// The host-facing side of an add-in: the EA App, the core, the settings and the host events
    /// that the core handles.
    /// </summary>
    public interface IToolboxAddin
    {
        EA.App App { get; set; }

        IToolboxCore Core { get; }

        /// <summary>
        /// Raised with an ActiveRepositoryChangedEventArgs when a model is opened, created or closed.
        /// </summary>
        event EventHandler ActiveRepositoryChanged;

        /// <summary>
        /// Reads a setting from the appSettings of AddIn.config beside the add-in assembly.
        /// </summary>
        string GetAddInSetting(string setting, string defaultValue);

        string EA_Connect(EA.Repository repository);

        void EA_Disconnect();

        object EA_OnInitializeTechnologies(EA.Repository repository);

        void EA_OnPostInitialized(EA.Repository repository);

        void EA_FileOpen(EA.Repository repository);

        void EA_FileNew(EA.Repository repository);

        void EA_FileClose(EA.Repository repository);

        void EA_OnPostCloseDiagram(EA.Repository repository, int diagramId);

        bool EA_OnPostNewDiagram(EA.Repository repository, EA.EventProperties info);

        void EA_OnTabChanged(EA.Repository repository, string tabName, int diagramId);
    }
}
