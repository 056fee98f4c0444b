namespace AMLEngineExtensions
{
    using System.Xml;

    using System.Windows;
    using CAEX_ClassModel;

    /// <summary>
    /// Encapsulates method for copy and paste AutomationML items via clipboard.<br/>
    /// After pasting elements into other documents they can be stored via <c>SaveToFile</c> method.
    /// </summary>
    public static class AutomationMLClipboard
    {
        /// <summary>
        /// Copy the XML of the current object into the clipboard using the data format "CAEX".
        /// </summary>
        /// <param name="caex">The CAEX object to be copied.</param>
        public static void CopyToClipboard(this CAEXBasicObject caex)
        {
            // The clipboard holds the element's outer XML as a string under the custom format name
            // "CAEX"; PasteFromClipboard reads the same format name back.
            Clipboard.SetData("CAEX", caex.Node.OuterXml);
        }

        /// <summary>
        /// Paste the CAEX object from clipboard into <see cref="CAEXBasicObject"/>.
        /// </summary>
        /// <returns>
        /// The pasted object, or <c>null</c> if the clipboard holds no CAEX data.
        /// </returns>
        public static CAEXBasicObject PasteFromClipboard()
        {
            var doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // pasted text.
            doc.XmlResolver = null;
            // The as-cast yields null both for an empty clipboard and for data under "CAEX" that
            // is not a string.
            var clip = Clipboard.GetData("CAEX") as string;
            if (clip == null)
            {
                return null;
            }

            // Malformed clipboard text makes LoadXml throw; only the absent-data case returns
            // null.
            doc.LoadXml(clip);
            var element = doc.DocumentElement;
            return element != null ? element.CreateCAEXWrapper() : null;
        }
    }
}
