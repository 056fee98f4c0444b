/*
 * Parses a short code string into a level and a layer package name, setting Initialized only when
 * the code matches.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace RAMIToolbox.Model
{
	class TransformParams
	{
		/// <summary>
		/// The keys are exactly the six letters that the regex's third group accepts, so the lookup
		/// below cannot miss.
		/// </summary>
		private static readonly Dictionary<string, string> ViewParameterToPackageName = new Dictionary<string, string>
		                                                                                {
			                                                                                { "b", "Business Layer" },
			                                                                                { "f", "Function Layer" },
			                                                                                { "i", "Information Layer" },
			                                                                                { "c", "Communication Layer" },
			                                                                                { "g", "Integration Layer" },
			                                                                                { "a", "Asset Layer" },
		                                                                                };
		public bool Initialized { get; private set; }

		public string Level { get; set; }
		public string Viewpoint { get; set; }
		public string ConnectorStereotype { get; set; }

		public TransformParams(string parameter)
		{
			// The pattern is anchored only at the start, so trailing text is ignored, and matching
			// is case-sensitive. For example, "cwf" gives Level "cw" and Viewpoint "Function
			// Layer".
			var rx = @"^([cewdp])([wnusder])([bficga])";
			var match = Regex.Match(parameter, rx);
			// On no match every property stays null and Initialized stays false.
			// ConnectorStereotype is never set here.
			if (!match.Success) 
			{
				return;
			}

			Level = match.Groups[1] + "" + match.Groups[2];
			Viewpoint = ViewParameterToPackageName[match.Groups[3].ToString()];
			Initialized = true;
		}
	}
}
