/*
 * Wraps XML nodes in small typed objects, one class per type name in the xs namespace, so code
 * elsewhere can carry a node together with its schema type metadata. Each constructor hands the
 * node to TypeBase and then calls an empty member setup method. Each static StaticInfo property
 * looks up the class's entry in the shared CAEX_ClassModel_TypeInfo.binder.Types table by a fixed
 * index constant and wraps it in a new SimpleType. stringType alone reports a ComplexType, reads
 * and writes its node content as a string through XmlTreeOperations, and has an enumerator that
 * turns raw XmlNode items into stringType wrappers.
 */
using System.Xml;
using Altova.Xml;
using Altova.Xml.Meta;

namespace CAEX_ClassModel.xs
{
    /// <summary>
    /// Holds no fields of its own; the node lives in TypeBase, and the type identity comes only
    /// from the StaticInfo lookup.
    /// </summary>
    public class ENTITIES : TypeBase
    {
        /// <summary>
        /// The base constructor runs first and stores init, so the node is already set when
        /// instantiateMembers is called; every class in this namespace follows the same order.
        /// </summary>
        public ENTITIES(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        /// <summary>
        /// A new SimpleType object is built on every read and nothing is cached, but each read
        /// wraps the same binder.Types entry, chosen by this class's own index constant.
        /// </summary>
        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_ENTITIES]); }
        }

        /// <summary>
        /// Does nothing, so constructing an ENTITIES amounts to storing the node in TypeBase.
        /// </summary>
        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Same layout as ENTITIES; only the index constant passed to binder.Types differs, so pasting
    /// the wrong constant here would silently give this wrapper another type's metadata without any
    /// compile error.
    /// </summary>
    public class ENTITY : TypeBase
    {
        public ENTITY(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_ENTITY]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Any class shaped like this one needs a matching index constant in CAEX_ClassModel_TypeInfo;
    /// if that constant is missing, StaticInfo fails to compile.
    /// </summary>
    public class float2 : TypeBase
    {
        public float2(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            // The table is only touched here, never in the constructor, so an index that does not
            // fit binder.Types shows up when StaticInfo is read, not when a gDay or float2
            // instance is created.
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_float2]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// The constructor does no check on the node's text or element name; any XmlNode, including one
    /// of an unrelated kind, is accepted and passed to TypeBase.
    /// </summary>
    public class gDay : TypeBase
    {
        public gDay(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_gDay]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// StaticInfo is static, so callers can get this type's metadata without having any node; an
    /// instance is needed only to hold a wrapped XmlNode.
    /// </summary>
    public class gMonth : TypeBase
    {
        public gMonth(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_gMonth]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Unlike stringType, this class defines no Value property of its own, so it offers no typed
    /// accessor for the node's content.
    /// </summary>
    public class gMonthDay : TypeBase
    {
        public gMonthDay(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_gMonthDay]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// A null init is passed to TypeBase unchanged; this class adds no null check of its own.
    /// </summary>
    public class gYear : TypeBase
    {
        public gYear(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_gYear]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class gYearMonth : TypeBase
    {
        public gYearMonth(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            // Only the _altova_ti_xs_altova_gYearMonth constant decides which table entry is read;
            // the class name plays no part in the lookup, so renaming the class leaves its
            // metadata unchanged.
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_gYearMonth]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// No conversion of the node's content takes place in this class; it only pairs the node with
    /// type metadata.
    /// </summary>
    public class hexBinary : TypeBase
    {
        public hexBinary(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_hexBinary]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class ID : TypeBase
    {
        public ID(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_ID]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class IDREF : TypeBase
    {
        public IDREF(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_IDREF]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class IDREFS : TypeBase
    {
        public IDREFS(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_IDREFS]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// The name int2 is kept as it stands; nothing in this class reads the node's text, so no
    /// parsing or overflow can happen at construction.
    /// </summary>
    public class int2 : TypeBase
    {
        public int2(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_int2]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class integer : TypeBase
    {
        public integer(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_integer]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class language : TypeBase
    {
        public language(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_language]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class long2 : TypeBase
    {
        public long2(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_long2]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// This class named Name wraps a node like the others and has no member that returns a name
    /// string.
    /// </summary>
    public class Name : TypeBase
    {
        public Name(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_Name]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class NCName : TypeBase
    {
        public NCName(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_NCName]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class negativeInteger : TypeBase
    {
        public negativeInteger(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_negativeInteger]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Identical in structure to NMTOKENS below; the two differ only in the index constant used by
    /// StaticInfo.
    /// </summary>
    public class NMTOKEN : TypeBase
    {
        public NMTOKEN(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_NMTOKEN]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class NMTOKENS : TypeBase
    {
        public NMTOKENS(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_NMTOKENS]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// No range check of the node's text is made here; a wrapper is created over whatever node is
    /// supplied.
    /// </summary>
    public class nonNegativeInteger : TypeBase
    {
        public nonNegativeInteger(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_nonNegativeInteger]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class nonPositiveInteger : TypeBase
    {
        public nonPositiveInteger(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_nonPositiveInteger]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class normalizedString : TypeBase
    {
        public normalizedString(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_normalizedString]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Carries the same three members as its neighbours, with an empty instantiateMembers and a
    /// SimpleType StaticInfo.
    /// </summary>
    public class NOTATION : TypeBase
    {
        public NOTATION(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_NOTATION]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class positiveInteger : TypeBase
    {
        public positiveInteger(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_positiveInteger]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Adds nothing beyond type metadata; any handling of the node's text is left to code outside
    /// this class.
    /// </summary>
    public class QName : TypeBase
    {
        public QName(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_QName]); }
        }

        private void instantiateMembers()
        {
        }
    }

    public class short2 : TypeBase
    {
        public short2(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_short2]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Unlike stringType just below, string2 reports a SimpleType and has no Value accessor, so the
    /// two cannot be swapped where code expects a ComplexType or reads Value.
    /// </summary>
    public class string2 : TypeBase
    {
        public string2(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_string2]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// The only class here with content access and an enumerator; the rest carry just a node and
    /// metadata.
    /// </summary>
    public class stringType : TypeBase
    {
        public stringType(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        /// <summary>
        /// Returns a ComplexType instead of a SimpleType, so code that casts StaticInfo results
        /// from this namespace must not assume SimpleType for every class.
        /// </summary>
        public static ComplexType StaticInfo
        {
            get { return new ComplexType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_stringType]); }
        }

        /// <summary>
        /// Reads and writes the node's content as text; both accessors use the same member entry,
        /// so a value written through the setter is read back through the same member description.
        /// </summary>
        public string Value
        {
            get
            {
                // The member entry is looked up again on each get, by the fixed
                // _altova_mi_xs_altova_stringType_altova_unnamed index into binder.Members.
                Altova.TypeInfo.MemberInfo memberInfo = CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_xs_altova_stringType_altova_unnamed];
                // XmlTreeOperations.CastToString uses the member description to find the node
                // content and return it as a string.
                return XmlTreeOperations.CastToString(Node, memberInfo);
            }
            set
            {
                // Looks up the same member entry as the getter, so reads and writes stay paired on
                // one member.
                Altova.TypeInfo.MemberInfo memberInfo = CAEX_ClassModel_TypeInfo.binder.Members[CAEX_ClassModel_TypeInfo._altova_mi_xs_altova_stringType_altova_unnamed];
                // Writes value into Node through XmlTreeOperations.SetValue, changing the
                // underlying XML document rather than any field of this wrapper.
                XmlTreeOperations.SetValue(Node, memberInfo, value);
            }
        }

        private void instantiateMembers()
        {
        }

        /// <summary>
        /// Adapts a plain IEnumerator of XmlNode items so that each item comes out wrapped as a
        /// stringType; EnumeratorBase supplies InnerCurrent from the inner enumerator.
        /// </summary>
        internal class Enumerator : EnumeratorBase
        {
            public Enumerator(System.Collections.IEnumerator inner) : base(inner)
            {
            }

            public override object Current
            {
                // Each read of Current builds a new stringType over the same node; if the inner
                // item is not an XmlNode, the cast throws InvalidCastException.
                get { return new stringType((XmlNode)InnerCurrent); }
            }
        }
    }

    /// <summary>
    /// Same shape as the other simple wrappers: node stored by TypeBase, metadata read from
    /// binder.Types by its own constant.
    /// </summary>
    public class time : TypeBase
    {
        public time(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_time]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Construction is only storing the node plus an empty setup call, so it cannot fail on the
    /// node's text.
    /// </summary>
    public class token : TypeBase
    {
        public token(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_token]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// As with the other numeric-looking names, no value is parsed or range-checked in this class.
    /// </summary>
    public class unsignedByte : TypeBase
    {
        public unsignedByte(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_unsignedByte]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// StaticInfo here uses the _altova_ti_xs_altova_unsignedInt constant; keep it in step with the
    /// class if the table layout changes.
    /// </summary>
    public class unsignedInt : TypeBase
    {
        public unsignedInt(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_unsignedInt]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// Holds only the node in its base; no numeric value is kept or cached.
    /// </summary>
    public class unsignedLong : TypeBase
    {
        public unsignedLong(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_unsignedLong]); }
        }

        private void instantiateMembers()
        {
        }
    }

    /// <summary>
    /// The last wrapper in this namespace, built the same way as gDay and the other classes above.
    /// </summary>
    public class unsignedShort : TypeBase
    {
        public unsignedShort(XmlNode init) : base(init)
        {
            instantiateMembers();
        }

        public static SimpleType StaticInfo
        {
            // Like every SimpleType StaticInfo here, a new wrapper object is returned on each read
            // over the shared table entry.
            get { return new SimpleType(CAEX_ClassModel_TypeInfo.binder.Types[CAEX_ClassModel_TypeInfo._altova_ti_xs_altova_unsignedShort]); }
        }

        private void instantiateMembers()
        {
        }
    }
}
