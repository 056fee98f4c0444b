/*
 * Splits a semicolon-separated string into destination diagram type and style, setting Initialized
 * only when both parts exist.
 */
namespace RAMIToolbox.Model
{
	class TransformModelKindParams
	{
		public bool Initialized { get; private set; }

		public string DestDiagramType { get; set; }
		public string DestDiagramStyleEx { get; set; }

		public TransformModelKindParams(string parameter)
		{
			var split = parameter.Split(';');
			if (split.Length < 2)
			{
				return;
			}
			DestDiagramType = split[0];
			DestDiagramStyleEx = split[1];
			Initialized = true;
		}
	}
}
