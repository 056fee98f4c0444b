/*
 * Plain settable string properties describing which tool, vendor and project wrote the data;
 * nothing is validated.
 */
using System;

namespace AMLEngineExtensions
{
    public class MetaInformation
    {
        /// <summary>
        /// A string, so no date format is checked or parsed.
        /// </summary>
        public String LastWritingDateTime { get; set; }
        public String WriterID { get; set; }
        public String WriterName { get; set; }
        public String WriterProjectID { get; set; }
        public String WriterProjectTitle { get; set; }
        public String WriterRelease { get; set; }
        public String WriterVendor { get; set; }
        public String WriterVendorURL { get; set; }
        public String WriterVersion { get; set; }     
    }
}
