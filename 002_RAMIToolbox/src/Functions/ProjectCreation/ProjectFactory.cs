using System.IO;
using System.Xml.Linq;
using EA;
using RAMIToolbox.Functions.Choose_Path;
using RAMIToolbox.Logic;
using RAMIToolbox.Model;
using RAMIToolbox.Properties;
using Toolbox.Core.Interfaces;

namespace RAMIToolbox.Functions.ProjectCreation
{
    /// <summary>
    /// Creates the packages of RAMI levels, each with the structure read from
    /// RAMIModelStructure.xml beside the add-in, and records every level in the LevelSettings.
    /// </summary>
    public class ProjectFactory
    {
        public IToolboxInfo Toolbox { get; set; }

        /// <summary>
        /// The root of the structure below a level package, as read by readModelStructure.
        /// </summary>
        private XElement _modelStructure;

        /// <summary>
        /// Reads the structure that createModelStructure puts into each level package.
        /// </summary>
        public void readModelStructure()
        {
            _modelStructure = XDocument.Load(Path.Combine(Toolbox.Info.AssemblyDirectory, "RAMIModelStructure.xml")).Root;
        }

        /// <summary>
        /// Selects or creates the level package below the parent and, inside it, the packages and
        /// diagrams of the model structure, so a second run adds nothing twice. An empty package
        /// name gives the level's long name.
        /// </summary>
        /// <param name="parent">The package that holds the level package</param>
        /// <param name="packageName">The name of the level package</param>
        /// <param name="levelName">The level, CW to PR</param>
        /// <param name="includePPR">True if the parts marked PPR are created as well</param>
        /// <returns>The level package</returns>
        public Package createModelStructure(Package parent, string packageName, string levelName, bool includePPR)
        {
            if (packageName == "") RAMIConstants.RAMIHierarchyLevelsLongNames.TryGetValue(levelName, out packageName);

            Package levelPackage = ModelElementLogic.SelectOrCreatePackage(parent,
                packageName, Toolbox.AddinShortName + Resources.DslNamespaceSeparator + levelName);
            createPackages(levelPackage, _modelStructure, includePPR);

            // The level becomes the one the step-through works on.
            ChoosePathLogic.LoadModelpathFromFile(out var levelSettings, Toolbox.AddIn.Core);
            levelSettings[levelName] = levelPackage.PackageGUID;
            ChoosePathLogic.SaveModelpathToFile(levelSettings, Toolbox.AddIn.Core);

            Toolbox.AddIn.App.Repository.RefreshModelView(parent.PackageID);
            return levelPackage;
        }

        private static void createPackages(Package parent, XElement structure, bool includePPR)
        {
            int treePos = 1;
            foreach (XElement item in structure.Elements())
            {
                if ((bool?)item.Attribute("PPR") == true && !includePPR) continue;

                if (item.Name == "Diagram")
                {
                    ModelElementLogic.SelectOrCreateDiagram(parent, (string)item.Attribute("Name"), true, (string)item.Attribute("Type"));
                    continue;
                }
                Package package = ModelElementLogic.SelectOrCreatePackage(parent, (string)item.Attribute("Name"), (string)item.Attribute("Stereotype"));
                package.TreePos = treePos++;
                package.Update();
                createPackages(package, item, includePPR);
            }
        }
    }
}
