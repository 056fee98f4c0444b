/*
 * Stores reference elements keyed by normalized CAEX path, replacing the base class's path and ID
 * rules.
 */
namespace CAEX_ClassModel.Validation
{
	public class CAEXPathReferenceTable : CAEXTable<ReferenceElement>
	{
		public override string Key(string caexPath)
		{
			bool isPath;
			return CAEXPathBuilder.NormalizePath(caexPath, out isPath);
		}
	}
}
