/*
 * Turns CAEX attributes into lists by tagging them with a RefSemantic whose path is one of two
 * marker strings, and stores each list entry as a numbered child attribute. Creating, converting
 * and appending all write the marker first, and the detection and enumeration methods read it
 * back, so an attribute without the marker is not treated as a list.
 */
namespace AML.ListAttribute
{
  using System;
  using System.Collections.Generic;
  using CAEX_ClassModel;
  using System.Linq;

  /// <summary>
  /// Provides functions that help the creation and manipulation of list attributes.
  /// In AutomationML we usually add a lot of attributes and use them as if they were a list of values.
  /// With this class we can simply create an attribute that contains a list of values.
  /// </summary>
  public static class ListAttribute
  {
    /// <summary>
    /// Both markers are written by the creating methods and compared by the reading ones, so
    /// reassigning them at runtime stops lists tagged with the old string from being recognized.
    /// </summary>
    public static string ListTypeName = "ListType";
    public static string OrderedListTypeName = "OrderedListType";

    public static CAEX_ClassModel.AttributeType CreateListAttribute(this IObjectWithAttributes element,  string attributeName,  int itemsCount, string itemType, string itemName = "item", bool isOrderedList = false)
    {
      var listAttribute = element.New_Attribute(attributeName);
      listAttribute.New_RefSemantic(isOrderedList ? OrderedListTypeName : ListTypeName);
      // Ordered lists name children by bare position, so three items become "1", "2", "3" instead
      // of "item1", "item2", "item3".
      if (isOrderedList) itemName = "";
      for (var index = 0; index < itemsCount; index++)
        listAttribute.New_Attribute(itemName + (index + 1)).AttributeDataType.Value = itemType;

      return listAttribute;
    }

    public static bool MakeListAttribute(this CAEX_ClassModel.AttributeType attribute, bool isOrdered = false)
    {
      // Refuses an attribute that already carries a marker or already has child attributes, since
      // AddListItem would count those children as items.
      if (attribute.IsListAttribute() || attribute.Attribute.Exists)
        return false;

      attribute.New_RefSemantic(isOrdered ? OrderedListTypeName : ListTypeName);
      return true;
    }

        
    public static bool ConvertToListAttribute(this CAEX_ClassModel.AttributeType attribute, string itemName = "item")
    {
      // MakeListAttribute is called without an order flag, so the result is always an unordered
      // list; the former value and data type move into the first child, item1 by default, and the
      // parent's own value and type are cleared.
      if (!attribute.MakeListAttribute()) return false;

      attribute.AddListItem(attribute.AttributeDataType.Value, itemName).Value = attribute.Value;

      attribute.Value = null;
      attribute.AttributeDataType.Value = null;

      return true;
    }

    public static CAEX_ClassModel.AttributeType AddListItem(this CAEX_ClassModel.AttributeType attribute, string itemType = "", string itemName = "item")
    {
      CAEX_ClassModel.AttributeType newAttribute = null;

      if (attribute.IsListAttribute())
      {
        var nextIndex = 1;
        if (attribute.Attribute.Exists)
        {
          // Returns null instead when the attribute has no marker; with two existing children the
          // new item gets index 3, and its data type is copied from the last child, overriding the
          // itemType argument.
          nextIndex = attribute.Attribute.Count + 1;
          itemType = attribute.Attribute.Last.AttributeDataType.Value;
        }

        if (attribute.IsOrderedListAttribute()) itemName = nextIndex.ToString();
        else itemName = itemName + nextIndex;

        newAttribute = attribute.New_Attribute(itemName);
        
        if (string.IsNullOrEmpty(itemType)) itemType = AttributeType.ClrToXmlType(typeof(string));
        newAttribute.AttributeDataType.Value = itemType;
      }

      return newAttribute;
    }



    public static bool IsListAttribute(this CAEX_ClassModel.AttributeType attribute)
    {
      if (attribute.RefSemantic.Exists)
        return attribute.RefSemantic.Cast<RefSemanticType>().Any(rf => rf.CorrespondingAttributePath.Exists() && (rf.CorrespondingAttributePath.Value == ListTypeName || rf.CorrespondingAttributePath.Value == OrderedListTypeName));

      return false;
    }


    public static bool IsOrderedListAttribute(this CAEX_ClassModel.AttributeType attribute)
    {
      if (attribute.RefSemantic.Exists)
        return attribute.RefSemantic.Cast<RefSemanticType>().Any(rf => rf.CorrespondingAttributePath.Exists() && rf.CorrespondingAttributePath.Value == OrderedListTypeName);

      return false;
    }

    public static bool IsUnOrderedListAttribute(this CAEX_ClassModel.AttributeType attribute)
    {
      if (attribute.RefSemantic.Exists)
        return attribute.RefSemantic.Cast<RefSemanticType>().Any(rf => rf.CorrespondingAttributePath.Exists() && rf.CorrespondingAttributePath.Value == ListTypeName);

      return false;
    }

    public static IEnumerable<string> ListItemValues(this CAEX_ClassModel.AttributeType attribute)
    {
      if (attribute.IsListAttribute())
        foreach (CAEX_ClassModel.AttributeType attributeChild in attribute.Attribute)
          if (!attributeChild.IsListAttribute())
            yield return attributeChild.Value;
    }

    public static IEnumerable<CAEX_ClassModel.AttributeType> ListItems(this CAEX_ClassModel.AttributeType attribute)
    {
      if (attribute.IsListAttribute())
        foreach (CAEX_ClassModel.AttributeType attributeChild in attribute.Attribute)
          yield return attributeChild;
    }
  }
}
