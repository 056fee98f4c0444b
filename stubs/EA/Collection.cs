// Stand-in for the EA host's Collection: the one collection type of the automation API
// (packages, elements, diagrams, diagram objects, connectors, tagged values, attributes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EA
{
    /// <summary>
    /// A view over the model items of one kind that belong to one owner. The view is taken when the
    /// collection is first read and again on <see cref="Refresh"/>; an item made by
    /// <see cref="AddNew"/> joins the model on its own Update() and shows here after Refresh().
    /// </summary>
    public class Collection : IEnumerable
    {
        private readonly Func<IEnumerable<object>> _source;
        private readonly Func<string, string, object> _factory;
        private List<object> _items;

        internal Collection(Func<IEnumerable<object>> source, Func<string, string, object> factory)
        {
            _source = source;
            _factory = factory;
            Refresh();
        }

        /// <summary>Number of items in the view.</summary>
        public short Count => (short)_items.Count;

        /// <summary>Makes a new item of this collection's kind; it joins the model on its Update().</summary>
        public dynamic AddNew(string name, string type) => _factory(name, type);

        /// <summary>Re-reads the owner's items from the model.</summary>
        public void Refresh() => _items = _source().ToList();

        /// <summary>The first item with the given name, or null.</summary>
        public dynamic GetByName(string name) => _items.FirstOrDefault(i => ((dynamic)i).Name == name);

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
