namespace RAMIToolbox.Properties {
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new System.Resources.ResourceManager("RAMIToolbox.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CaptionChoosePath {
            get {
                return ResourceManager.GetString("CaptionChoosePath", resourceCulture);
            }
        }
        
        internal static string CaptionCreateModelStructure {
            get {
                return ResourceManager.GetString("CaptionCreateModelStructure", resourceCulture);
            }
        }
        
        internal static string DockableTitle {
            get {
                return ResourceManager.GetString("DockableTitle", resourceCulture);
            }
        }
        
        internal static string DslNamespaceSeparator {
            get {
                return ResourceManager.GetString("DslNamespaceSeparator", resourceCulture);
            }
        }
        
        internal static string MenuAbout {
            get {
                return ResourceManager.GetString("MenuAbout", resourceCulture);
            }
        }
        
        internal static string MenuActivityGrouping {
            get {
                return ResourceManager.GetString("MenuActivityGrouping", resourceCulture);
            }
        }
        
        internal static string MenuAMLMetamodel {
            get {
                return ResourceManager.GetString("MenuAMLMetamodel", resourceCulture);
            }
        }
        
        internal static string MenuAutomationMLInterface {
            get {
                return ResourceManager.GetString("MenuAutomationMLInterface", resourceCulture);
            }
        }
        
        internal static string MenuCalculateKPI {
            get {
                return ResourceManager.GetString("MenuCalculateKPI", resourceCulture);
            }
        }
        
        internal static string MenuChangeStepThrough {
            get {
                return ResourceManager.GetString("MenuChangeStepThrough", resourceCulture);
            }
        }
        
        internal static string MenuCreateMachineCode {
            get {
                return ResourceManager.GetString("MenuCreateMachineCode", resourceCulture);
            }
        }
        
        internal static string MenuCreateProfile {
            get {
                return ResourceManager.GetString("MenuCreateProfile", resourceCulture);
            }
        }
        
        internal static string MenuExportAMLMetamodel {
            get {
                return ResourceManager.GetString("MenuExportAMLMetamodel", resourceCulture);
            }
        }
        
        internal static string MenuFMEAComposite {
            get {
                return ResourceManager.GetString("MenuFMEAComposite", resourceCulture);
            }
        }
        
        internal static string MenuHeader {
            get {
                return ResourceManager.GetString("MenuHeader", resourceCulture);
            }
        }
        
        internal static string MenuLayoutOptimization {
            get {
                return ResourceManager.GetString("MenuLayoutOptimization", resourceCulture);
            }
        }
        
        internal static string MenuPlaceholder {
            get {
                return ResourceManager.GetString("MenuPlaceholder", resourceCulture);
            }
        }
        
        internal static string MenuPredictiveMaintenance {
            get {
                return ResourceManager.GetString("MenuPredictiveMaintenance", resourceCulture);
            }
        }
        
        internal static string MenuPrizeOptimization {
            get {
                return ResourceManager.GetString("MenuPrizeOptimization", resourceCulture);
            }
        }
        
        internal static string MenuSaveProfile {
            get {
                return ResourceManager.GetString("MenuSaveProfile", resourceCulture);
            }
        }
        
        internal static string MenuScheduleProduction {
            get {
                return ResourceManager.GetString("MenuScheduleProduction", resourceCulture);
            }
        }
        
        internal static string MenuSearchComponent {
            get {
                return ResourceManager.GetString("MenuSearchComponent", resourceCulture);
            }
        }
        
        internal static string MenuSetAMLBaseType {
            get {
                return ResourceManager.GetString("MenuSetAMLBaseType", resourceCulture);
            }
        }
        
        internal static string MenuShowStepThrough {
            get {
                return ResourceManager.GetString("MenuShowStepThrough", resourceCulture);
            }
        }
        
        internal static string Message_NoDiagramToCreate {
            get {
                return ResourceManager.GetString("Message_NoDiagramToCreate", resourceCulture);
            }
        }
        
        internal static string MessageChoosePathNewRoot {
            get {
                return ResourceManager.GetString("MessageChoosePathNewRoot", resourceCulture);
            }
        }
        
        internal static string MessageChoosePathRootMissing {
            get {
                return ResourceManager.GetString("MessageChoosePathRootMissing", resourceCulture);
            }
        }
        
        internal static string MessageCreateModelStructureBadEntry {
            get {
                return ResourceManager.GetString("MessageCreateModelStructureBadEntry", resourceCulture);
            }
        }
        
        internal static string MessageCreateModelStructureError {
            get {
                return ResourceManager.GetString("MessageCreateModelStructureError", resourceCulture);
            }
        }
        
        internal static string MessageCreateModelStructureNoActions {
            get {
                return ResourceManager.GetString("MessageCreateModelStructureNoActions", resourceCulture);
            }
        }
        
        internal static string MessageCreateModelStructureRootMissing {
            get {
                return ResourceManager.GetString("MessageCreateModelStructureRootMissing", resourceCulture);
            }
        }
        
        internal static string MessageMatrixActive {
            get {
                return ResourceManager.GetString("MessageMatrixActive", resourceCulture);
            }
        }
        
        internal static string MessageMatrixReplace {
            get {
                return ResourceManager.GetString("MessageMatrixReplace", resourceCulture);
            }
        }
        
        internal static string MessageMatrixTitle {
            get {
                return ResourceManager.GetString("MessageMatrixTitle", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Provided_left {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Provided_left", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Provided_right {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Provided_right", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap RAMI_Icon {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RAMI_Icon", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Required_left {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Required_left", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Required_right {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Required_right", resourceCulture)));
            }
        }
    }
}
