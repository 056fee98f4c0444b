using AML.ListAttribute;
using AMLEngineExtensions;
using CAEX_ClassModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AML.ExternalDataReference
{
    /// <summary>
    /// Extension methods to handle external data references and document elements.
    /// </summary>
    public static class ExternalDataReference
    {
        /// <summary>
        /// Library names are matched by exact string equality, so a library renamed in the file is
        /// not found and a fresh copy gets imported next to it.
        /// </summary>
        public const string AutomationMLBPRInterfaceClassLibName = "AutomationMLBPRInterfaceClassLib";
        public const string AutomationMLBPRRoleClassLibName = "AutomationMLBPRRoleClassLib";
        /// <summary>
        /// The const refers to ExternalDataReferenceInterfaceClassName, which is declared below it;
        /// C# resolves const references independent of declaration order.
        /// </summary>
        public const string ExternalDataReferenceInterfaceClassPath = AutomationMLBPRInterfaceClassLibName + "/" + ExternalDataReferenceInterfaceClassName;
        public const string ExternalDataReferenceInterfaceClassName = "ExternalDataReference";
        public const string ExternalDataRoleClassName = "ExternalData";
        public const string ExternalDataRoleClassPath = AutomationMLBPRRoleClassLibName + "/" + ExternalDataRoleClassName;
        /// <summary>
        /// Name of the attribute holding the document languages.
        /// </summary>
        public const string LanguageAttributeName = "aml-DocLang";

        /// <summary>
        /// inserts the specified AutomationMLBPRInterfaceClassLib. the new lib
        /// </summary>
        /// <param name="myCaexFile">Type: <see cref="CAEXFileType" />. my caex file.</param>
        public static void AddAutomationMLBPRInterfaceClassLib(this CAEXFileType myCaexFile)
        {
            // Importing only when no library of this name exists keeps repeated calls from adding
            // duplicate libraries.
            if (myCaexFile.InterfaceClassLibraries().FirstOrDefault(l => l.Name.Value == AutomationMLBPRInterfaceClassLibName) == null)
            {
                // The resource name must match the embedded file exactly; if it does not, the
                // stream is null and loading fails.
                using (Stream stream = typeof(ExternalDataReference).Assembly.GetManifestResourceStream("AMLEngineExtensions.BPR.AutomationMLBPRInterfaceClassLib.aml"))
                {
                    CAEXDocument libCaexDoc = CAEXDocument.LoadFromStream(stream);
                    // If the embedded file holds no library of this name, null is passed on to the
                    // import.
                    InterfaceClassLibType automationMLBPRInterfaceClassLibType = myCaexFile.Import_InterfaceClassLibHierarchy(libCaexDoc.CAEXFile.InterfaceClassLibraries().FirstOrDefault(l => l.Name.Value == AutomationMLBPRInterfaceClassLibName));
                    // Registers the imported library in the lookup tables so that later path
                    // searches such as FindFastByPath can find its classes.
                    CAEXDocument.CaexDocument(myCaexFile.Node.OwnerDocument).Tables.AddCAEXObject(automationMLBPRInterfaceClassLibType, false);
                }
            }
        }
        /// <summary>
        /// inserts the specified AutomationMLBPRRoleClassLib. the new lib
        /// </summary>
        /// <param name="myCaexFile">Type: <see cref="CAEXFileType" />. my caex file.</param>
        public static void AddAutomationMLBPRRoleClassLib(this CAEXFileType myCaexFile)
        {
            // Same guard as for the interface library: an existing library of this name is reused,
            // never replaced.
            if (myCaexFile.RoleClassLibraries().FirstOrDefault(l => l.Name.Value == AutomationMLBPRRoleClassLibName) == null)
            {
                using (Stream stream = typeof(ExternalDataReference).Assembly.GetManifestResourceStream("AMLEngineExtensions.BPR.AutomationMLBPRRoleClassLib.aml"))
                {
                    CAEXDocument libCaexDoc = CAEXDocument.LoadFromStream(stream);
                    RoleClassLibType automationMLBPRRoleClassLibType = myCaexFile.Import_RoleClassLibHierarchy(libCaexDoc.CAEXFile.RoleClassLibraries().FirstOrDefault(l => l.Name.Value == AutomationMLBPRRoleClassLibName));
                    CAEXDocument.CaexDocument(myCaexFile.Node.OwnerDocument).Tables.AddCAEXObject(automationMLBPRRoleClassLibType, false);
                }
            }
        }
        /// <summary>
        /// Adds to this element a new document element: an internal element with a role requirement to the ExternalData role class or a class derived from it.
        /// </summary>
        /// <param name="internalElement">this</param>
        /// <param name="name">name of the new element</param>
        /// <param name="externalDataRoleClassPath">The Role class path.  Default is the "AutomationMLBPRRoleClassLib/ExternalData".</param>
        /// <returns>Type: <see cref="InternalElementType" />. The new element, or null if the role class is not derived from ExternalData.</returns>
        public static InternalElementType AddDocumentElement(this SystemUnitClassType internalElement, string name, string externalDataRoleClassPath = ExternalDataRoleClassPath)
        {
            // The libraries are imported before the role class lookup, so that lookup never fails
            // just because the document is new.
            CAEXDocument caex = CAEXDocument.CaexDocument(internalElement.Node.OwnerDocument);
            caex.CAEXFile.AddExternalDataReferenceLibraries();
            RoleFamilyType role;
            // This call is made even when a derived path is given, because it also imports the
            // base library the ExternalData class depends on.
            RoleFamilyType roleClass = caex.CAEXFile.AutomationMLBPRRoleClassLib().ExternalDataRoleClass();
            if (externalDataRoleClassPath == ExternalDataRoleClassPath)
            {
                role = roleClass;
            }
            else
            {
                //check validity of externalDataRoleClassPath
                if ((caex.ClassIsDerivedFrom(externalDataRoleClassPath, ExternalDataRoleClassPath) ?? false))
                {
                    //referring to a derived Role class from ExternalData
                    role = caex.CAEXFile.FindFastByPath(externalDataRoleClassPath, true) as RoleFamilyType;
                }
                else
                {
                    // An invalid role class path leaves the document unchanged, because the new
                    // element is created only after this check.
                    return null;
                }
            }

            // The role requirement is created from the class before the element exists, so a
            // failure here adds no element.
            RoleRequirementsType roleRequirements = role.CreateClassInstance() as RoleRequirementsType;
            InternalElementType result = internalElement.New_InternalElement(name, true);
            result.Insert_RoleRequirements(roleRequirements);
            return result;
        }
        /// <summary>
        /// Gets the languages of this internal element.
        /// </summary>
        /// <param name="documentElement">this</param>
        /// <returns>enumeration of languages</returns>
        public static IEnumerable<string> GetLanguages(this InternalElementType documentElement)
        {
            // Elements that are not document elements yield an empty sequence, even when they
            // carry the language attribute.
            if (IsDocumentElement(documentElement))
            {
                AttributeType attribute = documentElement.GetAttribute(LanguageAttributeName);
                if (attribute != null)
                {
                    // AddLanguage turns the attribute into a list once a second language is added,
                    // so both shapes must be read.
                    if (attribute.IsListAttribute())
                    {
                        foreach (string s in attribute.ListItemValues())
                        {
                            yield return s;
                        }
                    }
                    else
                    {
                        // A single language is stored as a plain value; an empty value is still
                        // returned as one item.
                        yield return attribute.Value;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a supported role class derived from ExternalData to this InternalElementType
        /// </summary>
        /// <param name="internalElement">this</param>
        /// <param name="externalDataRoleClassPath">The path of a Role class derived from "AutomationMLBPRRoleClassLib/ExternalData".</param>
        /// <returns>
        /// boolean value indicating whether the internal element has been "promoted" to document element
        /// </returns>
        public static bool AddDocumentElementRole(this InternalElementType internalElement, string externalDataRoleClassPath)
        {
            CAEXDocument caex = CAEXDocument.CaexDocument(internalElement.Node.OwnerDocument);
            caex.CAEXFile.AddExternalDataReferenceLibraries();
            // The return value is not used; the call only makes sure the base role library is
            // present.
            caex.CAEXFile.AutomationMLBPRRoleClassLib().ExternalDataRoleClass();
            // Passing the ExternalData path itself returns false and adds nothing; only strictly
            // derived classes are added as supported roles.
            if (externalDataRoleClassPath != ExternalDataRoleClassPath)
            {
                //check validity of externalDataRoleClassPath
                if ((caex.ClassIsDerivedFrom(externalDataRoleClassPath, ExternalDataRoleClassPath) ?? false))
                {
                    //referring to a derived Role class from ExternalData
                    internalElement.New_SupportedRoleClass(externalDataRoleClassPath, false);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Determines whether the specified internal element is representing a document element.
        /// </summary>
        /// <param name="documentElement">this</param>
        /// <returns>
        ///   <c>true</c> if the specified internal element is document element; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDocumentElement(this InternalElementType documentElement)
        {
            if (documentElement.RoleRequirements.Exists)
            {
                // Role requirements are checked first; a match here skips the supported role class
                // check.
                if (documentElement.RoleRequirements.Cast<RoleRequirementsType>().Any(rrq => rrq.IsDerivedFromRoleClass(ExternalDataRoleClassPath)))
                {
                    return true;
                }
            }
            //Attention one InternalElementType can have more than one supportedRoleClass
            if (documentElement.SupportedRoleClass.Exists)
            {
                // Derivation is checked against the ExternalData path, so subclasses also mark the
                // element as a document.
                if (documentElement.SupportedRoleClass.Cast<SupportedRoleClassType>().Any(rrq => rrq.IsDerivedFromRoleClass(ExternalDataRoleClassPath)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Adds a document reference to this CAEXObject
        /// </summary>
        /// <param name="documentElement">Type: <see cref="InternalElementType" />. this</param>
        /// <param name="referenceName">Name of the reference.</param>
        /// <param name="externalDataReferenceInterfaceClassPath">The External data reference interface class path. the externalDataReferenceInterfaceClassPath</param>
        /// <returns>Type: <see cref="InterfaceClassType" />. New added ExternalInterface</returns>
        public static InterfaceClassType AddDocumentReference(this InternalElementType documentElement, string referenceName, string externalDataReferenceInterfaceClassPath = ExternalDataReferenceInterfaceClassPath)
        {
            // References can only be added to elements already marked as documents; any other
            // element returns null and is left unchanged.
            if (!documentElement.IsDocumentElement())
            {
                return null;
            }
            CAEXDocument caex = CAEXDocument.CaexDocument(documentElement.Node.OwnerDocument);
            caex.CAEXFile.AddExternalDataReferenceLibraries();
            InterfaceFamilyType interfaceClass;
            // Fetching the base interface class also imports the base interface library when it is
            // missing, even if a derived class path is used.
            InterfaceFamilyType externalInterfaceClass = caex.CAEXFile.AutomationMLBPRInterfaceClassLib().ExternalDataReferenceInterfaceClass();
            if (externalDataReferenceInterfaceClassPath == ExternalDataReferenceInterfaceClassPath)
            {
                interfaceClass = externalInterfaceClass;
            }
            else
            {
                //check validity of externalDataReferenceInterfaceClassPath
                if ((caex.ClassIsDerivedFrom(externalDataReferenceInterfaceClassPath, ExternalDataReferenceInterfaceClassPath) ?? false))
                {
                    //referring to a derived Interface class from ExternalDataReference
                    interfaceClass = caex.CAEXFile.FindFastByPath(externalDataReferenceInterfaceClassPath, true) as InterfaceFamilyType;

                }
                else
                {
                    // An unknown or unrelated interface class path returns null without changing
                    // the element.
                    return null;
                }
            }

            InterfaceClassType result = interfaceClass.CreateClassInstance() as InterfaceClassType;
            // The name is set before insertion so that the inserted interface already carries the
            // caller's name.
            result.Name.Value = referenceName;
            documentElement.Insert_ExternalInterface(result, true);
            return result;
        }
        /// <summary>
        /// Adds a language to this InternalElement document element.
        /// </summary>
        /// <param name="internalElement">Type: <see cref="InternalElementType" />. this</param>
        /// <param name="language">see https://www.w3.org/2002/12/cal/iso639-1 </param>
        public static void AddLanguage(this InternalElementType internalElement, string language)
        {
            // The first language is stored as a plain xs:language attribute; later calls turn it
            // into a list.
            AttributeType attribute = internalElement.GetAttribute(LanguageAttributeName);
            if (attribute == null)
            {
                attribute = internalElement.SetAttributeValue(LanguageAttributeName, language);
                // Setting the data type ensures the value is typed as a language code and not left
                // without a type.
                attribute.AttributeDataType.Value = "xs:language";
                attribute.Value = language;
            }
            else
            {
                // Each later call converts the attribute to a list first, so a second language
                // turns the existing single value into a list entry before the new item is
                // appended.
                ListAttribute.ListAttribute.ConvertToListAttribute(attribute, "language");
                attribute.AddListItem("xs:language", "language").Value = language;

            }
        }
        /// <summary>
        /// Imports the roleclass lib and interface class lib to CAEXFile.
        /// </summary>
        /// <param name="myCaexFile">Type: <see cref="CAEXFileType" />. this</param>
        public static void AddExternalDataReferenceLibraries(this CAEXFileType myCaexFile)
        {
            // The role library is imported before the interface library; neither import depends on
            // the other's result.
            myCaexFile.AddAutomationMLBPRRoleClassLib();
            myCaexFile.AddAutomationMLBPRInterfaceClassLib();
        }
        /// <summary>
        /// Returns AutomationMLBPRInterfaceClassLib
        /// </summary>
        /// <param name="myCaexFile">Type: <see cref="CAEXFileType" />. this</param>
        /// <returns>Type: <see cref="InterfaceClassLibType" />. AutomationMLBPRInterfaceClassLib.</returns>
        public static InterfaceClassLibType AutomationMLBPRInterfaceClassLib(this CAEXFileType myCaexFile)
        {
            return myCaexFile.InterfaceClassLibraries().FirstOrDefault(l => l.Name.Value == AutomationMLBPRInterfaceClassLibName);
        }
        /// <summary>
        /// Returns AutomationMLBPRRoleClassLib
        /// </summary>
        /// <param name="myCaexFile">Type: <see cref="CAEXFileType" />. this</param>
        /// <returns>Type: <see cref="RoleClassLibType" />. AutomationMLBPRRoleClassLib.</returns>
        public static RoleClassLibType AutomationMLBPRRoleClassLib(this CAEXFileType myCaexFile)
        {
            return myCaexFile.RoleClassLibraries().FirstOrDefault(l => l.Name.Value == AutomationMLBPRRoleClassLibName);
        }
        /// <summary>
        /// Returns ExternalDataReference interface class.
        /// </summary>
        /// <param name="automationMLBPRInterfaceClassLib">Type: <see cref="InterfaceClassLibType" />. this</param>
        /// <returns>Type: <see cref="InterfaceFamilyType" />. ExternalDataReference interface class</returns>
        public static InterfaceFamilyType ExternalDataReferenceInterfaceClass(this InterfaceClassLibType automationMLBPRInterfaceClassLib)
        {
            // Throws a NullReferenceException on the next line if the library has no child of this
            // name.
            InterfaceFamilyType exDataRef = automationMLBPRInterfaceClassLib.InterfaceClassChildren().FirstOrDefault(ic => ic.Name.Exists() && ic.Name.Value == ExternalDataReferenceInterfaceClassName);
            //check BaseclassLib
            if (exDataRef.BaseClass == null)
            {
                Assembly thisAssembly = typeof(ExternalDataReference).Assembly;
                CAEXFileType myCAEXFile = CAEXDocument.CaexDocument(exDataRef.Node.OwnerDocument).CAEXFile;
                //insert coreClassLib
                using (Stream stream = thisAssembly.GetManifestResourceStream("AMLEngineExtensions.BPR.AutomationMLBPRInterfaceClassLib.aml"))
                {
                    CAEXDocument libCaexDoc = CAEXDocument.LoadFromStream(stream);
                    // Imports the generic AutomationMLInterfaceClassLib from the embedded file,
                    // not the BPR library itself.
                    InterfaceClassLibType automationMLBaseClassLibType = myCAEXFile.Import_InterfaceClassLibHierarchy(libCaexDoc.CAEXFile.InterfaceClassLibraries().FirstOrDefault(l => l.Name.Value == "AutomationMLInterfaceClassLib"));
                    CAEXDocument.CaexDocument(myCAEXFile.Node.OwnerDocument).Tables.AddCAEXObject(automationMLBaseClassLibType, false);
                }
            }
            return exDataRef;
        }
        /// <summary>
        /// Returns ExternalDataReference Interface class.
        /// </summary>
        /// <param name="myCaexFile">Type: <see cref="CAEXFileType" />. this</param>
        /// <returns>Type: <see cref="InterfaceFamilyType" />. ExternalDataReference Interface class.</returns>
        public static InterfaceFamilyType ExternalDataReferenceInterfaceClass(this CAEXFileType myCaexFile)
        {
            // The library is imported first, so the lookup below finds it in a document that
            // lacked it.
            myCaexFile.AddAutomationMLBPRInterfaceClassLib();
            return myCaexFile.AutomationMLBPRInterfaceClassLib().ExternalDataReferenceInterfaceClass();
        }
        /// <summary>
        /// Returns ExternalData Role class.
        /// </summary>
        /// <param name="automationMLBPRRoleClassLib">Type: <see cref="RoleClassLibType" />. this</param>
        /// <returns>Type: <see cref="RoleFamilyType" />. ExternalData Role class</returns>
        public static RoleFamilyType ExternalDataRoleClass(this RoleClassLibType automationMLBPRRoleClassLib)
        {
            RoleFamilyType exDataRole = automationMLBPRRoleClassLib.RoleClassChildren().FirstOrDefault(rc => rc.Name.Exists() && rc.Name.Value == ExternalDataRoleClassName);
            //check BaseclassLib
            if (exDataRole.BaseClass == null)
            {
                Assembly thisAssembly = typeof(ExternalDataReference).Assembly;
                CAEXFileType myCAEXFile = CAEXDocument.CaexDocument(exDataRole.Node.OwnerDocument).CAEXFile;
                //insert coreClassLib
                using (Stream stream = thisAssembly.GetManifestResourceStream("AMLEngineExtensions.BPR.AutomationMLBPRRoleClassLib.aml"))
                {
                    CAEXDocument libCaexDoc = CAEXDocument.LoadFromStream(stream);
                    // Imports AutomationMLBaseRoleClassLib, which the ExternalData role class
                    // derives from.
                    RoleClassLibType automationMLBaseRoleClassLibType = myCAEXFile.Import_RoleClassLibHierarchy(libCaexDoc.CAEXFile.RoleClassLibraries().FirstOrDefault(l => l.Name.Value == "AutomationMLBaseRoleClassLib"));
                    CAEXDocument.CaexDocument(myCAEXFile.Node.OwnerDocument).Tables.AddCAEXObject(automationMLBaseRoleClassLibType, false);
                }
            }
            return exDataRole;
        }
        /// <summary>
        /// Returns ExternalData role class.
        /// </summary>
        /// <param name="myCaexFile">Type: <see cref="CAEXFileType" />. this</param>
        /// <returns>Type: <see cref="RoleFamilyType" />. ExternalData role class</returns>
        public static RoleFamilyType ExternalDataRoleClass(this CAEXFileType myCaexFile)
        {
            myCaexFile.AddAutomationMLBPRRoleClassLib();
            return myCaexFile.AutomationMLBPRRoleClassLib().ExternalDataRoleClass();
        }
        /// <summary>
        /// Returns the child internal elements that are document elements.
        /// </summary>
        /// <param name="internalElement">Type: <see cref="SystemUnitClassType" />. this</param>
        /// <returns>IEnumerable of document elements .</returns>
        public static IEnumerable<InternalElementType> DocumentElements(this SystemUnitClassType internalElement)
        {
            // Only direct children are checked; document elements nested deeper are not returned.
            foreach (InternalElementType ie in internalElement.InternalElementChildren())
            {
                if (ie.IsDocumentElement())
                {
                    yield return ie;
                }
            }
        }
    }
}
