using System.Linq;
using System.Xml;

using CAEX_ClassModel;
using CAEX_ClassModel.XmlExtension;

namespace AMLEngineExtensions
{
    /// <summary>
    /// Basic extension methods for all CAEX objects: parent, name, path, attribute values and roles.
    /// </summary>
    public static class BasicExtensions
    {
        /// <summary>
        /// Returns the parent of the object, wrapped in its specific class.
        /// </summary>
        /// <param name="obj">the object</param>
        /// <returns>the parent, a CAEXFileType at the top</returns>
        public static CAEXBasicObject GetParent(CAEXBasicObject obj)
        {
            return obj.GetParent();
        }

        /// <summary>
        /// Returns the value of the Name attribute, or null when the object has no name.
        /// </summary>
        /// <param name="obj">the object</param>
        public static string Name(this CAEXObject obj)
        {
            return obj.Name.Exists() ? obj.Name.Value : null;
        }

        /// <summary>
        /// Returns the path of the object in the same form as the path references, e.g. Lib/Class/SubClass.
        /// </summary>
        /// <param name="obj">the object</param>
        public static string CAEXPath(this CAEXBasicObject obj)
        {
            return ((XmlElement)obj.Node).CAEXPath();
        }

        /// <summary>
        /// Sets the value of the attribute with this name; the attribute is created when it is missing.
        /// </summary>
        /// <param name="obj">the object holding the attribute</param>
        /// <param name="name">name of the attribute</param>
        /// <param name="value">the new value</param>
        /// <returns>the attribute</returns>
        public static AttributeType SetAttributeValue(this IObjectWithAttributes obj, string name, string value)
        {
            AttributeType attribute = obj.GetAttribute(name) ?? obj.New_Attribute(name);
            attribute.Value = value;
            return attribute;
        }

        /// <summary>
        /// Determines whether one of the role requirements or supported role classes of the element
        /// refers to exactly this role class path. Derivation is not followed.
        /// </summary>
        /// <param name="internalElement">the element</param>
        /// <param name="roleClassPath">the full path of the role class</param>
        public static bool HasRole(this InternalElementType internalElement, string roleClassPath)
        {
            return (internalElement.RoleRequirements.Exists
                    && internalElement.RoleRequirements.Cast<RoleRequirementsType>().Any(r => r.RoleReference == roleClassPath))
                || (internalElement.SupportedRoleClass.Exists
                    && internalElement.SupportedRoleClass.Cast<SupportedRoleClassType>().Any(s => s.RoleReference == roleClassPath));
        }
    }
}
