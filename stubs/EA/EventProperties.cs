// Stand-in for the EA host's EventProperties / EventProperty (the arguments of a broadcast event).
using System.Linq;

namespace EA
{
    /// <summary>Arguments the host passes with an event; made by the host program.</summary>
    public class EventProperties
    {
        private readonly EventProperty[] _properties;

        public EventProperties(params EventProperty[] properties) { _properties = properties; }

        /// <summary>The property at an index (int) or with a name (string).</summary>
        public EventProperty Get(object index) =>
            index is string name ? _properties.First(p => p.Name == name) : _properties[System.Convert.ToInt32(index)];
    }

    /// <summary>One event argument.</summary>
    public class EventProperty
    {
        public EventProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public dynamic Value { get; }
    }
}
