using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Toolbox.Core.Model
{
    /// <summary>
    /// Parameter of a transformation of items between levels, given as
    /// &lt;level&gt;&lt;layer letter&gt; in lower case: "wsf" is level WS, layer "Function Layer".
    /// </summary>
    public class TransformBaseParams
    {
        /// <summary>
        /// Layer letters, as in the step-through keys of the add-in.
        /// </summary>
        private static readonly Dictionary<string, string> LayerLetterToPackageName = new Dictionary<string, string>
        {
            { "b", "Business Layer" },
            { "f", "Function Layer" },
            { "i", "Information Layer" },
            { "c", "Communication Layer" },
            { "g", "Integration Layer" },
            { "a", "Asset Layer" },
        };

        public bool Initialized { get; private set; }

        /// <summary>
        /// Level key as used in the level settings, e.g. "WS".
        /// </summary>
        public string Level { get; private set; }

        /// <summary>
        /// Name of the layer package, e.g. "Function Layer".
        /// </summary>
        public string Layer { get; private set; }

        /// <summary>
        /// When set, each created item gets a «trace» connector to the item it was made from.
        /// </summary>
        public bool TraceToOrigin { get; private set; }

        public TransformBaseParams(string parameter, bool traceToOrigin)
        {
            TraceToOrigin = traceToOrigin;
            // Two letters of level, one of layer; trailing text is ignored. Without a match the
            // parameters stay uninitialized and nothing is transformed.
            var match = Regex.Match(parameter ?? "", @"^([a-z]{2})([bficga])");
            if (!match.Success)
            {
                return;
            }

            Level = match.Groups[1].Value.ToUpper();
            Layer = LayerLetterToPackageName[match.Groups[2].Value];
            Initialized = true;
        }
    }
}
