using System;

namespace CAEX_ClassModel.Validation
{
	/// <summary>
	/// Key of a validation result, made of a key text and the type of validation.
	/// </summary>
	public class ValidationKey : Tuple<string, ValidationTypeEnum>
	{
		/// <summary>
		/// Equality and hashing come from the tuple, so two keys match only when both the text and
		/// the validation type match.
		/// </summary>
		public ValidationKey(string Key, ValidationTypeEnum ValidationType)
			: base(Key, ValidationType)
		{
		}

		public string Key
		{
			get { return Item1; }
		}

		public ValidationTypeEnum ValidationType
		{
			get { return Item2; }
		}
	}
}
