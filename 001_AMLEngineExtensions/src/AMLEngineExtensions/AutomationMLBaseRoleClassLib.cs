/*
 * Holds the role class paths of the AutomationMLBaseRoleClassLib library as string constants, with
 * extension methods on IObjectWithRoleReference that test or set a role reference against them.
 * Every Is method calls IsDerivedFromRoleClass with one constant. That method first compares the
 * path strings and only then asks the owning document, through ClassIsDerivedFrom in
 * ExternalReferenceDocumentExtensions, whether the referenced class derives from the target. The
 * Make methods overwrite RoleReference with a constant and do not check that the document contains
 * that class.
 */
using System;

namespace AMLEngineExtensions
{
    public static class AutomationMLBaseRoleClassLib
    {
        /// <summary>
        /// Each constant is a slash-separated path starting with this library name, and its
        /// segments follow the derivation tree. For example, Group is
        /// "AutomationMLBaseRoleClassLib/AutomationMLBaseRole/Group". Because of this nesting,
        /// IsDerivedFromRoleClass can match descendants by string prefix alone.
        /// </summary>
        public const string AutomationMLBaseRoleClassLibName = "AutomationMLBaseRoleClassLib";
        public const string AutomationMLBaseRole = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole";
        public const string Facet = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Facet";
        public const string Frame = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Frame";
        public const string Group = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Group";
        public const string LogicObject = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/LogicObject";
        /// <summary>
        /// Both interlocking group paths lie below Group, so an object carrying either one also
        /// passes IsGroup through the prefix test.
        /// </summary>
        public const string InterlockingSourceGroup = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Group/InterlockingSourceGroup";
        public const string InterlockingTargetGroup = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Group/InterlockingTargetGroup";
        public const string Port = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Port";
        public const string Process = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Process";
        /// <summary>
        /// The three structure paths lie below Structure, so each of them also passes IsStructure
        /// without a document lookup.
        /// </summary>
        public const string ProcessStructure = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Structure/ProcessStructure";
        public const string Product = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Product";
        public const string ProductStructure = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Structure/ProductStructure";
        public const string PropertySet = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/PropertySet";
        public const string Resource = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Resource";
        public const string ResourceStructure = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Structure/ResourceStructure";
        public const string Structure = AutomationMLBaseRoleClassLibName + "/AutomationMLBaseRole/Structure";

        /// <summary>
        /// Every other constant here lies below AutomationMLBaseRole, so this is the broadest of
        /// the tests.
        /// </summary>
        public static bool IsAutomationMLBaseRole(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(AutomationMLBaseRole); 
        }

        /// <summary>
        /// Returns true when the role reference is the given path or a path below it, or when the
        /// document shows that the referenced class derives from it.
        /// </summary>
        public static bool IsDerivedFromRoleClass(this CAEX_ClassModel.IObjectWithRoleReference roleReference, string roleClassPath)
        {
            // A null reference throws ArgumentNullException here, before the cast and the Node
            // access below.
            if (roleReference == null)
            {
                throw new ArgumentNullException("role");
            }

            // The cast requires the reference object to be a CAEXBasicObject, and any other
            // implementation raises InvalidCastException. The document is resolved from the XML
            // node's owner document. If none is found, the method throws even when the paths would
            // match as plain strings.
            var doc = CAEX_ClassModel.CAEXDocument.CaexDocument(((CAEX_ClassModel.CAEXBasicObject)roleReference).Node.OwnerDocument);
            if (doc == null)
            {
                throw new NullReferenceException("no document defined");
            }

            // The path itself or a path below it matches without any lookup; the test is
            // case-sensitive.
            if (roleReference.RoleReference == roleClassPath || roleReference.RoleReference.StartsWith(roleClassPath + "/"))
            {
                // Example: RoleReference ".../AutomationMLBaseRole/Structure/ProcessStructure"
                // tested against Structure matches, because it starts with Structure + "/". The
                // added slash keeps a sibling such as ".../StructureX" from matching.
                return true;
            }

            // When the strings do not match, the document resolves the referenced class by path
            // and walks its base class chain. A null result, meaning a class was not found, counts
            // as false.
            var result = doc.ClassIsDerivedFrom(roleReference.RoleReference, roleClassPath);
            return result.HasValue && result.Value;
        }

        public static bool IsFacet(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(Facet);
        }

        public static bool IsFrame(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(Frame);
        }

        public static bool IsInterlockingSourceGroup(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(InterlockingSourceGroup);
        }

        public static bool IsInterlockingTargetGroup(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(InterlockingTargetGroup);
        }

        /// <summary>
        /// This is also true for InterlockingSourceGroup and InterlockingTargetGroup, which lie
        /// below Group.
        /// </summary>
        public static bool IsGroup(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(Group);
        }

        public static bool IsLogicObject(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(LogicObject);
        }

        public static bool IsPort(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(Port);
        }

        public static bool IsProcess(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(Process);
        }

        public static bool IsProcessStructure(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(ProcessStructure);
        }

        public static bool IsProduct(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(Product);
        }

        public static bool IsProductStructure(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(ProductStructure);
        }

        public static bool IsPropertySet(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(PropertySet);
        }

        public static bool IsResource(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(Resource);
        }

        public static bool IsResourceStructure(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(ResourceStructure);
        }

        /// <summary>
        /// This is also true for ProcessStructure, ProductStructure and ResourceStructure.
        /// </summary>
        public static bool IsStructure(this CAEX_ClassModel.IObjectWithRoleReference role)
        {
            return role.IsDerivedFromRoleClass(Structure);
        }

        /// <summary>
        /// The Make methods replace any earlier role path. A later Is test for the same constant
        /// passes on the exact string match, even if the document holds no such role class, as long
        /// as a document is found.
        /// </summary>
        public static void MakeAutomationMLBaseRole(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = AutomationMLBaseRole;
        }

        public static void MakeFacet(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = Facet;
        }

        public static void MakeGroup(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = Group;
        }

        public static void MakePort(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = Port;
        }

        public static void MakeProcess(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = Process;
        }

        public static void MakeProcessStructure(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = ProcessStructure;
        }

        public static void MakeProduct(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = Product;
        }

        public static void MakeProductStructure(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = ProductStructure;
        }

        public static void MakePropertySet(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = PropertySet;
        }

        public static void MakeResource(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = Resource;
        }

        public static void MakeResourceStructure(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = ResourceStructure;
        }

        public static void MakeStructure(this CAEX_ClassModel.IObjectWithRoleReference usedRole)
        {
            usedRole.RoleReference = Structure;
        }
    }
}
