using EA;

namespace Toolbox.Core.Model
{
    /// <summary>
    /// A package of a repository that can be kept and handed around in place of the package itself
    /// (e.g. where an EA.IDualPackage is expected). Every member forwards to <see cref="Package"/>.
    /// </summary>
    public class PackageProxy : IDualPackage
    {
        /// <summary>
        /// The package stood for; a chooser that received the proxy may point it at another one.
        /// </summary>
        public Package Package { get; set; }

        public PackageProxy(Repository repository, Package package)
        {
            Package = package;
        }

        public string Name
        {
            get { return Package.Name; }
        }

        public string StereotypeEx
        {
            get { return Package.StereotypeEx; }
        }

        public int PackageID
        {
            get { return Package.PackageID; }
        }

        public string PackageGUID
        {
            get { return Package.PackageGUID; }
        }

        public int ParentID
        {
            get { return Package.ParentID; }
        }

        public Collection Packages
        {
            get { return Package.Packages; }
        }

        public Element Element
        {
            get { return Package.Element; }
        }
    }
}
