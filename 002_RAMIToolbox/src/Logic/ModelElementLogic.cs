using EA;
using Toolbox.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System;

namespace RAMIToolbox.Logic
{
    /// <summary>
    /// Helpers that find or create packages and diagrams in an EA repository, locate layer views
    /// inside configured levels and build grouping diagrams from actions.
    /// </summary>
    public class ModelElementLogic
    {
        /// <summary>
        /// Package names that mark a layer; a package with one of these names sets the layer for
        /// everything below it in findPackagebyStereotype.
        /// </summary>
        static readonly List<string> LayerPackageNames = new List<string>() { "Business Layer", "Function Layer", "Information Layer", "Communication Layer", "Integration Layer", "Asset Layer" };
        static readonly List<string> LevelStereotypes = new List<string>() { "CW", "EN", "WU", "WS", "CD", "DE", "PR" }; 
        
        /// <summary>
        /// Selects or returns a given child of the given root package.
        /// Creates the package if none is present.
        /// </summary>
        /// <param name="root">The root package that should contain the given package</param>
        /// <param name="packageName">The name of the package to search</param>
        /// <param name="stereotype">In case the package has to be created, the stereotype is set</param>
        /// <returns></returns>
        public static Package SelectOrCreatePackage(Package root, string packageName, string stereotype = "")
        {
            // Matches by exact name only; if no child has that name a new package is added, so a
            // second call with the same name returns the existing one.
            var package = root.Packages.Cast<Package>().FirstOrDefault(p => p.Name == packageName) ?? root.Packages.AddNew(packageName, "Nothing") as Package;
            if (package != null)
                package.Update();
            // An empty or null stereotype leaves the package's stereotype as it is.
            if (stereotype != null && stereotype != "")
            {
                package.StereotypeEx = stereotype;
                if (package != null)
                    package.Update();
            }
            // Refresh the collection so later lookups by name see a package added just now.
            root.Packages.Refresh();
            root.Update();
            return package;
        }
        /// <summary>
        /// Selects or returns a given diagram under the given root package.
        /// Creates the diagram if none is present and 'createIfNotExists' is set to true.
        /// </summary>
        /// <param name="root">The root package</param>
        /// <param name="diagramName">The name of the diagram to search</param>
        /// <param name="createIfNotExists">If set to true, creates a new diagram in case the given does not exist</param>
        /// <param name="diagramType">If a new diagram is created, this specifies the stereotype</param>
        /// <returns></returns>
        public static Diagram SelectOrCreateDiagram(Package root, string diagramName, bool createIfNotExists, string diagramType)
        {
            // Returns null when no diagram has the name and createIfNotExists is false; callers
            // must check for it.
            var diagram = root.Diagrams.Cast<Diagram>().FirstOrDefault(p => p.Name == diagramName) ?? (createIfNotExists ? root.Diagrams.AddNew(diagramName, diagramType) as Diagram : null);
            if (diagram != null)
                diagram.Update();
            root.Diagrams.Refresh();
            root.Update();
            return diagram;
        }
        /// <summary>
        /// Creates a new diagram under the given root package.
        /// </summary>
        /// <param name="root">The root package</param>
        /// <param name="diagramName">The name of the diagram to create</param>
        /// <param name="type">Specifies the stereotype of the diagram to create</param>
        /// <param name="styleEx">Specifies the viewpoint of the diagram</param>
        /// <returns></returns>
        public static Diagram CreateDiagram(Package root, string diagramName, string type,string styleEx)
        {
            // StyleEx is set after a first Update, so the diagram already exists when the
            // viewpoint is stored and saved again.
            var diagram = root.Diagrams.AddNew(diagramName, type) as Diagram;
            if (diagram != null)
                diagram.Update();
            diagram.StyleEx = styleEx;
            if (diagram != null)
                diagram.Update();
            root.Diagrams.Refresh();
            root.Update();
            return diagram;
        }
        /// <summary>
        /// Walks the package tree depth first and collects "level,layer" pairs for packages that
        /// hold diagrams. The layer found on a package is passed down to its children, and each
        /// pair is added only once.
        /// </summary>
        public static void findPackagebyStereotype(ref List<string> folders, EA.Package selectedElement, string level = "", string layer = "")
        {
            foreach (EA.Package item in selectedElement.Packages)
            {
                string itemLayer = LayerPackageNames.Contains(item.Name) ? item.Name : layer;

                // A pair is recorded only when both level and layer are known; with the default
                // empty level nothing is ever added.
                if (item.Diagrams.Count > 0 && itemLayer != "" && level != "" && !folders.Contains(level + "," + itemLayer))
                {
                    folders.Add(level + "," + itemLayer);
                }
                findPackagebyStereotype(ref folders, item, level, itemLayer);
            }
        }
        /// <summary>
        /// Reads the "LevelSettings" add-in setting, a ';'-separated list of LEVEL=guid entries,
        /// and returns the child named packageView of an "Interop Layers" package under that
        /// level's package. If no such child exists, the level package itself is returned.
        /// </summary>
        public static EA.Package FindViewInLevel(EA.Repository repository, Toolbox.Core.Interfaces.IToolboxInfo Toolbox, string level, string packageView)
        {
            EA.Package package = null;
            string[] settings = Toolbox.AddIn.GetAddInSetting("LevelSettings", "").Split(';');
            string guid = ""; 
            foreach (string item in settings)
            {
                string[] settingitem = item.Split('=');
                try
                {
                    // level is upper-cased, so setting keys must be upper case; an entry whose
                    // value is "null" is ignored, and if the key repeats the last match wins.
                    if (settingitem[0] == level.ToUpper() && settingitem[1] != "null")
                    {
                        guid = settingitem[1];
                    }
                }
                catch (Exception)
                { }
            }
            if (guid != "")
            {
                package = repository.GetPackageByGuid(guid);
                if (package != null)
                {
                    // If more than one "Interop Layers" package contains packageView, the last
                    // match wins, since the break only leaves the inner loop.
                    foreach (EA.Package item in package.Packages)
                    {
                        if (item.StereotypeEx == "Interop Layers")
                        {
                            //find level package and assign it
                            foreach (EA.Package subItem in item.Packages)
                            {
                                if (subItem.Name == packageView)
                                {
                                    package = subItem;
                                    break;
                                }
                            }
                        }
                    }
                }             
                repository.ShowInProjectView(package);
            }
            else
            {
                package = null; 
            }
                       
            return package;
        }
        /// <summary>
        /// Builds a "Functional Grouping" diagram in the selected element's package that shows
        /// every Action nested anywhere below that element. A new diagram is added on each call.
        /// </summary>
        public static void GroupActivities(EA.Repository Repository)
        {
            if (Repository.GetContextItemType() == ObjectType.otElement)
            {
                List<EA.Element> actions = new List<EA.Element>();
                EA.Element element = Repository.GetContextObject();
                findActions(ref actions, element);
                EA.Package package = Repository.GetPackageByID(element.PackageID);
                EA.Diagram createdDiagram = package.Diagrams.AddNew("Functional Grouping", "RAMI Layers::RAMI Function Layer");
                createdDiagram.Update();
                int i = 30;
                string rect;
                foreach (EA.Element elementFun in actions)
                {
                    // Actions go in one row, 100 wide and 130 apart: the first spans l=30..130,
                    // the second l=160..260.
                    rect = ("l=" + i + ";r=" + (i + 100) + ";t=30;b=100;");
                    i = i + 130;
                    var diagOut = createdDiagram.DiagramObjects.AddNew(rect, "");
                    diagOut.ElementID = elementFun.ElementID;
                    diagOut.Update();
                }

                createdDiagram.Update();
                Repository.OpenDiagram(createdDiagram.DiagramID);
            }
        }
        /// <summary>
        /// Recursive; collects Actions at every depth in the order they are found, depth first.
        /// </summary>
        private static void findActions(ref List<EA.Element> actions, EA.Element selectedElement)
        {
            foreach (EA.Element item in selectedElement.Elements)
            {
                if (item.Type == "Action")
                {
                    actions.Add(item);
                }
                findActions(ref actions, item);
            }
        }

        /// <summary>
        /// Returns null when no root model has the name or when going through the models throws.
        /// </summary>
        public static EA.Package FindRootPackageByName(EA.Repository repository,string name = "Model")
        {
            EA.Package package = null;
            try
            {
                foreach (EA.Package item in repository.Models)
                {
                    if (item.Name == name)
                    {
                        package = item;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                package = null;
            }
            return package;
        }
        public static EA.Package CreateRootPackage(EA.Repository repository, string packageName = "Model")
        {
            // Always adds a new root model; there is no check for an existing one with the same
            // name.
            var package = repository.Models.AddNew(packageName, "") as EA.Package;
            package.Update();
            repository.Models.Refresh();
            return package;
        }
    }
}
