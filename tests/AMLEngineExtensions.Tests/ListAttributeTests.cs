using System.Linq;

using AML.ListAttribute;
using CAEX_ClassModel;
using Xunit;

namespace AMLEngineExtensions.Tests
{
    /// <summary>
    /// List attributes on an element of Data/Documents.aml.
    /// </summary>
    public class ListAttributeTests
    {
        private readonly InternalElementType pump = ExtensionTests.Load("Documents.aml").CAEXFile.FindFastByPath("Plant/Pump") as InternalElementType;

        [Fact]
        public void ListsAreMarkedByRefSemanticAndGrowItemByItem()
        {
            var sizes = pump.CreateListAttribute("Sizes", 2, "xs:int");
            Assert.True(sizes.IsUnOrderedListAttribute());
            Assert.False(sizes.IsOrderedListAttribute());
            Assert.Equal(new[] { "item1", "item2" }, sizes.ListItems().Select(a => a.Name.Value));
            // a new item takes the type of the last one, whatever is asked for
            var third = sizes.AddListItem("xs:string");
            Assert.Equal("item3", third.Name.Value);
            Assert.Equal("xs:int", third.AttributeDataType.Value);

            // ordered lists name their items by position
            var steps = pump.CreateListAttribute("Steps", 1, "xs:string", "step", true);
            steps.AddListItem();
            Assert.True(steps.IsOrderedListAttribute());
            Assert.Equal(new[] { "1", "2" }, steps.ListItems().Select(a => a.Name.Value));
        }

        [Fact]
        public void ConvertMovesTheValueIntoTheFirstItem()
        {
            var weight = pump.New_Attribute("Weight");
            weight.AttributeDataType.Value = "xs:double";
            weight.Value = "5";
            Assert.Null(weight.AddListItem());
            Assert.True(weight.ConvertToListAttribute());
            Assert.Equal(new[] { "5" }, weight.ListItemValues());
            Assert.Equal("xs:double", weight.ListItems().Single().AttributeDataType.Value);
            Assert.True(string.IsNullOrEmpty(weight.Value));
            Assert.False(weight.ConvertToListAttribute());

            // nested lists are left out of the values
            weight.AddListItem().Value = "6";
            weight.ListItems().Last().MakeListAttribute();
            Assert.Equal(new[] { "5" }, weight.ListItemValues());

            // an attribute with nested attributes can't become a list
            var nested = pump.New_Attribute("Nested");
            nested.New_Attribute("Child");
            Assert.False(nested.MakeListAttribute());
            Assert.False(nested.IsListAttribute());
        }
    }
}
