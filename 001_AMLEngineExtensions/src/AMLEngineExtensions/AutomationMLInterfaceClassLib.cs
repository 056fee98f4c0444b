/*
 * Holds the interface class paths of AutomationMLInterfaceClassLib as constants, with extension
 * methods that test or set an InterfaceClassType's RefBaseClassPath. Every Is method calls
 * IsDerivedFormInterfaceClass. That method returns false when no base path is set, true on an
 * exact or prefix match, and otherwise defers to ClassIsDerivedFrom, which resolves the target in
 * the document and walks the base class chain. Only the base reference is examined, never the
 * interface class's own path. So a class whose RefBaseClassPath is the SignalInterface path counts
 * as a Communication interface. The Make methods write a constant into RefBaseClassPath.Value.
 */
using System;

namespace AMLEngineExtensions
{
    public static class AutomationMLInterfaceClassLib
    {
        /// <summary>
        /// As in the role library, the segments mirror the derivation tree. BehaviourLogicInterface
        /// lies four segments below AutomationMLBaseInterface: ExternalDataConnector,
        /// PLCopenXMLInterface, LogicInterface, BehaviourLogicInterface. A class based on it
        /// therefore also passes IsLogicInterface, IsPLCopenXMLInterface, IsExternalDataConnector
        /// and IsAutomationMLBaseInterface by prefix.
        /// </summary>
        public const string AutomationMLInterfaceClassLibName = "AutomationMLInterfaceClassLib";
        public const string AttachmentInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/AttachmentInterface";
        public const string AutomationMLBaseInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface";
        public const string BehaviourLogicInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface/LogicInterface/BehaviourLogicInterface";
        public const string COLLADAInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/COLLADAInterface";
        public const string Communication = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/Communication";
        public const string ExternalDataConnector = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector";
        public const string InterlockingConnector = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/InterlockingConnector";
        public const string InterlockingLogicInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface/LogicInterface/InterlockingLogicInterface";
        /// <summary>
        /// InterlockingVariableInterface lies under VariableInterface, not LogicInterface. So
        /// IsLogicInterface does not match it by prefix, while IsVariableInterface does.
        /// </summary>
        public const string InterlockingVariableInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface/VariableInterface/InterlockingVariableInterface";
        public const string LogicInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface/LogicInterface";
        /// <summary>
        /// LogicElementInterface sits directly under PLCopenXMLInterface, beside LogicInterface.
        /// The prefix test of IsLogicInterface does not match it.
        /// </summary>
        public const string LogicElementInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface/LogicElementInterface";
        public const string Order = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/Order";
        public const string PLCopenXMLInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface";
        public const string PortConnector = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/PortConnector";
        public const string PPRConnector = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/PPRConnector";
        /// <summary>
        /// SequencingBehaviourLogicInterface is a sibling of BehaviourLogicInterface, not a child.
        /// Its path does not start with the BehaviourLogicInterface path plus "/", so
        /// IsBehaviourLogicInterface is false for it unless the document shows a derivation.
        /// </summary>
        public const string SequencingBehaviourLogicInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface/LogicInterface/SequencingBehaviourLogicInterface";
        public const string SequencingLogicInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface/LogicInterface/SequencingLogicInterface";
        public const string SignalInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/Communication/SignalInterface";
        public const string VariableInterface = AutomationMLInterfaceClassLibName + "/AutomationMLBaseInterface/ExternalDataConnector/PLCopenXMLInterface/VariableInterface";

        /// <summary>
        /// Every other constant lies below this one, so this is the broadest of the interface
        /// tests.
        /// </summary>
        public static bool IsAutomationMLBaseInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(AutomationMLBaseInterface);
        }

        public static bool IsCOLLADAInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(COLLADAInterface);
        }

        /// <summary>
        /// SignalInterface lies below Communication, so a class based on it passes this test too.
        /// </summary>
        public static bool IsCommunicationInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(Communication);
        }

        public static bool IsDerivedFormInterfaceClass(this CAEX_ClassModel.InterfaceClassType interfaceClass, string interfaceClassPath)
        {
            if (interfaceClass == null)
            {
                throw new ArgumentNullException("role");
            }

            // A document must be found before any comparison takes place. An interface class
            // outside a loaded document throws NullReferenceException even when its base path
            // would match as a string.
            var doc = CAEX_ClassModel.CAEXDocument.CaexDocument(interfaceClass.Node.OwnerDocument);
            if (doc == null)
            {
                throw new NullReferenceException("no document defined");
            }

            // A class with no RefBaseClassPath attribute fails every test without a document
            // lookup. This includes a class whose own path is the target.
            if (!interfaceClass.RefBaseClassPath.Exists())
            {
                return false;
            }

            // Case-sensitive test for the given path itself or a path below it.
            if (interfaceClass.RefBaseClassPath.Value == interfaceClassPath || interfaceClass.RefBaseClassPath.Value.StartsWith(interfaceClassPath + "/"))
            {
                // Example: a base path ".../Communication/SignalInterface" tested against
                // Communication matches, because it starts with Communication + "/".
                return true;
            }

            // When the strings do not match, the target path is looked up in the document and the
            // class's base chain is followed step by step. A null result, meaning the document or
            // the target class was not found, counts as false.
            var result = ((CAEX_ClassModel.IClassWithBaseClassReference)interfaceClass).ClassIsDerivedFrom(interfaceClassPath);
            return result.HasValue && result.Value;            
        }

        public static bool IsExternalDataConnector(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(ExternalDataConnector);
        }

        public static bool IsInterlockingConnector(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(InterlockingConnector);
        }

        public static bool IsOrderInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(Order);
        }

        /// <summary>
        /// This is also true for the logic, variable and logic element interfaces, which all lie
        /// below PLCopenXMLInterface.
        /// </summary>
        public static bool IsPLCopenXMLInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(PLCopenXMLInterface);
        }

        public static bool IsPortConnector(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(PortConnector);
        }

        public static bool IsPPRConnector(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(PPRConnector);
        }

        public static bool IsSignalInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(SignalInterface);
        }

        /// <summary>
        /// The Make methods replace any existing base class reference. A following Is test with the
        /// same constant passes on the exact string match.
        /// </summary>
        public static void MakeAutomationMLBaseInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = AutomationMLBaseInterface;
        }

        public static bool IsInterlockingVariableInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(InterlockingVariableInterface);
        }

        public static bool IsVariableInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(VariableInterface);
        }

        public static bool IsSequencingLogicInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(SequencingLogicInterface);
        }

        public static bool IsInterlockingLogicInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(InterlockingLogicInterface);
        }

        public static bool IsLogicInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(LogicInterface);
        }

        public static bool IsBehaviourLogicInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(BehaviourLogicInterface);
        }

        public static bool IsSequencingBehaviourLogicInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(SequencingBehaviourLogicInterface);
        }

        public static bool IsLogicElementInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            return interfaceClass.IsDerivedFormInterfaceClass(LogicElementInterface);
        }

        public static void MakeCOLLADAInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = COLLADAInterface;
        }

        public static void MakeCommunicationInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = Communication;
        }

        public static void MakeExternalDataConnector(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = ExternalDataConnector;
        }

        public static void MakeInterlockingConnector(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = InterlockingConnector;
        }

        public static void MakeOrderInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = Order;
        }

        public static void MakePLCopenXMLInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = PLCopenXMLInterface;
        }

        public static void MakePortConnector(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = PortConnector;
        }

        public static void MakePPRConnector(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = PPRConnector;
        }

        public static void MakeSignalInterface(this CAEX_ClassModel.InterfaceClassType interfaceClass)
        {
            interfaceClass.RefBaseClassPath.Value = SignalInterface;
        }
    }
}
