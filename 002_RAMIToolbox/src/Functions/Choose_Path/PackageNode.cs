using RAMIToolbox.Model;
using System.Collections.Generic;
using System.Linq;

namespace RAMIToolbox.Functions.Choose_Path
{
    /// <summary>
    /// This node provides a tree of packages, that does not represent the model structure 
    /// but rather the model structure as envision RAMI 4.0. Therefore the user may work 
    /// with the tree, even when not all packages are present in the current model.
    /// </summary>
    public class PackageNode
    {
        public EA.Package Self;
        public string Name { get; set; }
        public string Stereotype { get; set; }
        public PackageNode Parent { get; set; }
        public List<PackageNode> Children;
        public bool HasExistingPackage { get; private set; }

        /// <summary>
        /// Determines if the PackageNode represents a layer of the RAMI 4.0 reference architecture meta model.
        /// </summary>
        /// <remarks>When using the custom constructor with 'isRAMIPackage = false' hierarchy
        /// statistic functions will be affected as well.</remarks>
        public bool IsRAMIPackage;


        /// <summary>
        /// Constructor - Existant package node.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="parent"></param>
        public PackageNode(EA.Package self, PackageNode parent)
        {
            Self = self;
            Name = self.Name;
            Stereotype = self.StereotypeEx;
            Parent = parent;
            Children = new List<PackageNode>();
            HasExistingPackage = true;

            // IsRAMIPackage stays false for any stereotype not in RAMIPackageStereotypes.
            if (RAMIConstants.RAMIPackageStereotypes.Contains(Stereotype)) IsRAMIPackage = true;
        }

        /// <summary>
        /// Constructor - Simulated package node.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="stereotype"></param>
        /// <param name="parent"></param>
        /// <param name="children"></param>
        public PackageNode(string name, string stereotype, PackageNode parent, List<PackageNode> children, bool isRAMIPackage = true)
        {
            Name = name;
            Stereotype = stereotype;
            Self = null;
            Parent = parent;
            Children = children;
            HasExistingPackage = false;
            IsRAMIPackage = isRAMIPackage;
        }

        /// <summary>
        /// Return all children below this node
        /// </summary>
        /// <returns></returns>
        public List<PackageNode> GetAllChildren()
        {
            var children = new List<PackageNode>();

            traverse(this, ref children);

            return children;
        }

        /// <summary>
        /// Pre-order walk: a node is added before its children, and this node is the first entry.
        /// </summary>
        private void traverse(PackageNode node, ref List<PackageNode> children)
        {
            children.Add(node);

            foreach (PackageNode childnode in node.Children)
            {
                traverse(childnode, ref children);
            }
        }

        /// <summary>
        /// Get a list of Lists, one list containing all nodes on the same level in each field, respectively.
        /// </summary>
        /// <returns></returns>
        public List<List<PackageNode>> GetLevelOrder()
        {
            List<List<PackageNode>> ret = new List<List<PackageNode>>();
            List<PackageNode> currentLevel = new List<PackageNode>();
            currentLevel.Add(this);
            ret.Add(currentLevel);

            while (currentLevel.Count > 0)
            {
                List<PackageNode> nextLevel = new List<PackageNode>();

                foreach (var node in currentLevel)
                {
                    nextLevel.AddRange(node.Children);
                }

                // The empty final level is not added, so every inner list holds at least one node.
                if (nextLevel.Count > 0)
                {
                    ret.Add(nextLevel);
                }
                currentLevel = nextLevel;
            }

            return ret;
        }

        /// <summary>
        /// Calls itself recursively until no package children are found
        /// </summary>
        /// <param name="node"></param>
        /// <param name="allFolders"></param>
        public static void BuildPackageTree(EA.Repository repository, ref PackageNode node,
            ref List<PackageNode> allFolders)
        {
            if (allFolders != null) allFolders.Add(node);

            foreach (EA.Package child in node.Self.Packages)
            {
                PackageNode newchild = new PackageNode(child, node);
                node.Children.Add(newchild);
                BuildPackageTree(repository, ref newchild, ref allFolders);
            }
        }

        /// <summary>
        /// Calls itself recursively until no package children are found
        /// </summary>
        /// <param name="node"></param>
        /// <param name="allFolders"></param>
        public static void BuildPackageTree(EA.Repository repository, ref PackageNode node,
            List<PackageNode> allFolders, string[] filterStereotypes)
        {
            if (allFolders != null) allFolders.Add(node);

            foreach (EA.Package child in node.Self.Packages)
            {
                // A child whose stereotype is not in filterStereotypes is skipped together with
                // its whole subtree.
                if (!filterStereotypes.Contains(child.StereotypeEx)) continue;

                PackageNode newchild = new PackageNode(child, node);
                node.Children.Add(newchild);
                BuildPackageTree(repository, ref newchild, allFolders, filterStereotypes);
            }
        }
    }
}
