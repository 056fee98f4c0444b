using Toolbox.Core.Helpers;
using Toolbox.Core.Model;

namespace Toolbox.Core.Interfaces
{
    /// <summary>
    /// What an add-in tells about itself; the core and the add-in's logic read it.
    /// </summary>
    public interface IToolboxInfo
    {
        IToolboxAddin AddIn { get; }

        AssemblyInfo Info { get; }

        Logger Logger { get; }

        StabilityTypes Stability { get; }

        /// <summary>
        /// Short name of the add-in, e.g. "RAMI"; it prefixes the add-in's stereotypes.
        /// </summary>
        string AddinShortName { get; }

        /// <summary>
        /// Full path of the MDG technology file handed to the host at start-up.
        /// </summary>
        string MdgTechnologyPath { get; }
    }
}
