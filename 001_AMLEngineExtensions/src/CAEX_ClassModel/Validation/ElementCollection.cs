using System.Collections.Generic;
using System.Linq;

namespace CAEX_ClassModel.Validation
{
	/// <summary>
	/// The elements filed under one key of a <see cref="CAEXTable{T}"/>, in registration order.
	/// Membership follows Equals, so a new <see cref="ReferenceElement"/> for the same element and
	/// attribute finds the registered one.
	/// </summary>
	public class ElementCollection<T> : List<T>
	{
		/// <summary>
		/// Returns the registered reference element equal to the given one, which carries the
		/// registered validity; null when there is none or T is not a reference element.
		/// </summary>
		public ReferenceElement OriginalElement(T element)
		{
			return this.FirstOrDefault(e => Equals(e, element)) as ReferenceElement;
		}
	}
}
