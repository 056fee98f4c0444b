using System;
using System.Xml;

namespace CAEX_ClassModel.Validation
{
	/// <summary>
	/// Event arguments describing an update of an element in a CAEX document.
	/// </summary>
	public class UpdateEventArgs : EventArgs
	{
		/// <summary>
		/// The arguments start out as "no change"; only code inside this library can mark the
		/// document as changed.
		/// </summary>
		public UpdateEventArgs(XmlElement element, UpdateActionEnum action)
		{
			UpdatedElement = element;
			UpdateAction = action;
			DocumentChanged = false;
			ChangeInformation = "not changed";
		}

		public bool DocumentChanged { get; internal set; }

		public string ChangeInformation { get; internal set; }

		public UpdateActionEnum UpdateAction { get; set; }

		public XmlElement UpdatedElement { get; set; }
	}
}
