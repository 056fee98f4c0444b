// Stand-in for the EA host's EventProperties / EventProperty (the arguments of a broadcast event).
namespace EA
{
    /// <summary>Arguments the host passes with an event; made by the host program.</summary>
    public class EventProperties
    {
        private readonly EventProperty[] _properties;

        public EventProperties(params EventProperty[] properties) { _properties = properties; }

        /// <summary>The property at an index.</summary>
        public EventProperty Get(object index) => _properties[System.Convert.ToInt32(index)];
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
