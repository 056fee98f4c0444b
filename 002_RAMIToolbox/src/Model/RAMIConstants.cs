using System.Collections.Generic;

namespace RAMIToolbox.Model
{
	/// <summary>
	/// The RAMI 4.0 hierarchy levels, counted from 1 so that a level's value is the number of
	/// levels from CW down to it.
	/// </summary>
	public enum RAMIHierarchyLevels
	{
		CW = 1,
		EN,
		WU,
		WS,
		CD,
		DE,
		PR
	}

	/// <summary>
	/// Names of the RAMI 4.0 levels and layers as the model structure uses them.
	/// </summary>
	public static class RAMIConstants
	{
		/// <summary>
		/// Level package stereotypes from the outermost to the innermost level; also the keys of
		/// the LevelSettings entries. The order must match RAMIHierarchyLevels.
		/// </summary>
		public static readonly string[] RAMIPackageStereotypes = { "CW", "EN", "WU", "WS", "CD", "DE", "PR" };

		/// <summary>
		/// Names of the six layer packages below a level's "Interop Layers" package, in tree order.
		/// </summary>
		public static readonly string[] RAMIViewpoints =
		{
			"Business Layer",
			"Function Layer",
			"Information Layer",
			"Communication Layer",
			"Integration Layer",
			"Asset Layer"
		};

		/// <summary>
		/// Default package name for each level stereotype.
		/// </summary>
		public static readonly Dictionary<string, string> RAMIHierarchyLevelsLongNames = new Dictionary<string, string>
		{
			{ "CW", "Connected World" },
			{ "EN", "Enterprise" },
			{ "WU", "Work Unit" },
			{ "WS", "Station" },
			{ "CD", "Control Device" },
			{ "DE", "Field Device" },
			{ "PR", "Product" }
		};

		/// <summary>
		/// The matrix types of the six layers with their clear names, in layer order; the same
		/// types as the step-through's GenerateProperLayer parameters 1 to 6.
		/// </summary>
		public static readonly Dictionary<string, string> RAMIMatrixTypeClearNames = new Dictionary<string, string>
		{
			{ "RAMIBusinessLayerMatrix", "Business Layer Matrix" },
			{ "RAMIFunctionLayerMatrix", "Function Layer Matrix" },
			{ "RAMIInformationLayerMatrix", "Information Layer Matrix" },
			{ "RAMICommunicationLayerMatrix", "Communication Layer Matrix" },
			{ "RAMIIntegrationLayerMatrix", "Integration Layer Matrix" },
			{ "RAMIAssetLayerMatrix", "Asset Layer Matrix" }
		};
	}
}
