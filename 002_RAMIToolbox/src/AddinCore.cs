#pragma warning disable 1591

namespace RAMIToolbox {
    using Toolbox.Core.Interfaces;
    
    
    /// <summary>
    /// The host-facing half of the add-in: the core it forwards to, and the order of its menu.
    /// </summary>
    public partial class Addin : IToolboxAddin {
        
        /// <summary>
        /// The toolbox core. It is created first in the constructor, before Info and the command
        /// handler.
        /// </summary>
        private readonly Toolbox.Core.AddinBase _core;
        
        /// <summary>
        /// The menu commands in the order the command handler registers them, which is the menu
        /// order. Hidden ones stay in the list and are left out by EA_GetMenuItems.
        /// </summary>
        private static readonly string[] MenuCommands = new string[] {
            Properties.Resources.MenuCalculateKPI,
            Properties.Resources.MenuPrizeOptimization,
            Properties.Resources.MenuScheduleProduction,
            Properties.Resources.MenuLayoutOptimization,
            Properties.Resources.MenuPredictiveMaintenance,
            Properties.Resources.MenuActivityGrouping,
            Properties.Resources.MenuShowStepThrough,
            Properties.Resources.MenuCreateMachineCode,
            Properties.Resources.MenuAMLMetamodel,
            Properties.Resources.MenuExportAMLMetamodel,
            Properties.Resources.MenuSetAMLBaseType,
            Properties.Resources.MenuCreateProfile,
            Properties.Resources.MenuSaveProfile,
            Properties.Resources.MenuAutomationMLInterface,
            Properties.Resources.MenuSearchComponent,
            Properties.Resources.MenuFMEAComposite,
            Properties.Resources.MenuChangeStepThrough,
            Properties.Resources.MenuAbout
        };
    }
}
