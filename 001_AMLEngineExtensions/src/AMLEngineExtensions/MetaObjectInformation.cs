/*
 * Settable strings linking an object to its writer, its writer-side ID and its project, with no
 * validation.
 */
using System;

namespace AMLEngineExtensions
{
    public class MetaObjectInformation
    {
        public String WriterID { get; set; }
        public String WriterObjectID { get; set; }
        public String WriterProjectID { get; set; }
    }
}
