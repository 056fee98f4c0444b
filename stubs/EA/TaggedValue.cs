// Stand-in for the EA host's TaggedValue and Attribute (name/value pairs and attributes of an element).
namespace EA
{
    /// <summary>A tagged value of an element; it joins the element on its first <see cref="Update"/>.</summary>
    public class TaggedValue
    {
        internal readonly Element Owner;

        internal TaggedValue(Element owner, string name, string value)
        {
            Owner = owner;
            Name = name;
            Value = value ?? "";
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public bool Update()
        {
            if (!Owner.TagList.Contains(this))
                Owner.TagList.Add(this);
            return true;
        }
    }

    /// <summary>An attribute of an element.</summary>
    public class Attribute
    {
        internal Attribute(string name, string type)
        {
            Name = name;
            Type = type ?? "";
        }

        public string Name { get; set; }

        public string Type { get; set; }

        public string Default { get; set; } = "";
    }
}
