/*
 * Indexes CAEX elements, either XML elements or reference elements, in collections stored under
 * normalized keys. Keys passed to the public accessors go through Key first, so GUIDs and
 * interface paths written differently reach the same entry. Internal methods register, move and
 * remove single elements or whole collections, and the lookups wrap stored items as CAEX objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CAEX_ClassModel.XmlExtension;

namespace CAEX_ClassModel.Validation
{
	public class CAEXTable<T> : Dictionary<string, ElementCollection<T>>
	{
		public CAEXBasicObject CaexElement(string Key)
		{
			ElementCollection<T> elements;
			if (TryGetValue(Key, out elements))
				return GetCaexElement(elements.FirstOrDefault());
			return null;
		}
		public IEnumerable<CAEXBasicObject> CaexElements(string Key)
		{
			ElementCollection<T> elements;
			if (TryGetValue(Key, out elements))
				foreach (T element in elements)
					yield return GetCaexElement(element);
		}
		public bool IsIdTable
		{ get; set; }
		/// <summary>
		/// These hiding members normalize only when called through a CAEXTable-typed reference; a
		/// plain Dictionary reference uses raw keys.
		/// </summary>
		public new bool TryGetValue(string Key, out ElementCollection<T> elements)
		{
			return base.TryGetValue(this.Key(Key), out elements);
		}
		public new void Add(string Key, ElementCollection<T> elements)
		{
			base.Add(this.Key(Key), elements);
		}
		public new bool Remove(string Key)
		{
			return base.Remove(this.Key(Key));
		}
		public new bool ContainsKey(string Key)
		{
			return base.ContainsKey(this.Key(Key));
		}
		public virtual string Key(string key)
		{
			// IsPathTable is checked first, so it wins when both flags are set; with neither set,
			// the key is returned unchanged.
			if (this.IsPathTable)
			{
				if (key.IsInterfacePath())
				{
					// Only a first object name that is a GUID is normalized, and Replace swaps
					// every occurrence of that text in the key.
					var parts = CAEXPathBuilder.PathPartObjectNames(key, false).ToArray();
					if (parts[0].IsGUID())
					{
						string normalizedGUID = parts[0].NormalizedGUID();
						if (normalizedGUID != parts[0])
							key = key.Replace(parts[0], normalizedGUID);
					}
				}
			}
			else if (this.IsIdTable)
			{
				// The no-ID marker stays literal so it is never run through GUID normalization.
				if (key != "#CAEXNoID#")
					key = key.NormalizedGUID();
			}
			return key;
		}
		public new ElementCollection<T> this[string Key]
		{
			get
			{
				return base[this.Key(Key)];
			}
			set
			{
				base[this.Key(Key)] = value;
			}
		}
		/// <summary>
		/// Returns the previous key after a move, the new key after a first registration, or empty
		/// when nothing changed; an element under A passed with B moves to B and returns A.
		/// </summary>
		internal string ChangeRegistration(T element, string key)
		{
			if (element != null && !string.IsNullOrEmpty(key))
			{
				ElementCollection<T> elements;
				if (this.TryGetValue(key, out elements) && elements.Contains(element))
					return string.Empty; // element is already registered to the new key

				// Only the first key whose collection holds the element is considered.
				var oldKey = this.FirstOrDefault((old) => old.Value.Contains(element));
				if (oldKey.Value != null)
				{
					// A reference element whose registered entry is not valid is left under its
					// old key.
					if(element is ReferenceElement && !oldKey.Value.OriginalElement(element).IsValid)
						return string.Empty;
					Move(element, oldKey.Key, key);
					return oldKey.Key;
				}
				AddElement(element, key);
				return key;
			}
			return string.Empty;
		}
		/// <summary>
		/// Returns false for a null element, an empty key or an element already under that key.
		/// </summary>
		internal bool AddElement(T element, string key)
		{
			if (element != null && !string.IsNullOrEmpty(key))
			{
				ElementCollection<T> elements;
				if (!this.TryGetValue(key, out elements))
				{
					elements = new ElementCollection<T>();
					this.Add(key, elements);
				}
				else if (elements.Contains(element))
					return false;
				elements.Add(element);
				return true;
			}
			return false;
		}
		/// <summary>
		/// An empty new key returns false even though the element was removed from the old key.
		/// </summary>
		internal bool Move(T element, string oldKey, string newKey)
		{
			if (element != null)
			{
				if (!string.IsNullOrEmpty(oldKey))
					this.RemoveElement(element, oldKey);
				if (!string.IsNullOrEmpty(newKey))
					return this.AddElement(element, newKey);
			}
			return false;
		}
		internal void RemoveElement(T element, string key)
		{
			ElementCollection<T> elements;
			if (!string.IsNullOrEmpty(key) && element != null && this.TryGetValue(key, out elements))
			{
				if (elements.Contains(element))
				{
					elements.Remove(element);
					if (elements.Count == 0)
						this.Remove(key);
				}
			}
		}
		private CAEXBasicObject GetCaexElement(T Element)
		{
			if (Element is XmlElement)
				return (Element as XmlElement).CreateCAEXWrapper() as CAEXBasicObject;
			else if (Element is ReferenceElement)
				return (Element as ReferenceElement).Element.CreateCAEXWrapper() as CAEXBasicObject;
			return null;
		}
		/// <summary>
		/// Merges the whole collection into any collection under the new key; with nothing under
		/// the old key, the new key still gets an empty collection.
		/// </summary>
		internal void MoveAll(string oldKey, string newKey)
		{
			if (oldKey != newKey)
			{
				ElementCollection<T> elements = null;
				if (!string.IsNullOrEmpty(oldKey))
				{
					this.TryGetValue(oldKey, out elements);
					this.Remove(oldKey);
				}
				if (!string.IsNullOrEmpty(newKey))
				{
					if (elements != null)
					{
						// Elements already registered under the new key are kept.
						ElementCollection<T> existing;
						if (this.TryGetValue(newKey, out existing))
							existing.AddRange(elements);
						else
							this[newKey] = elements;
						// Only the moved elements are invalidated; those already under the new key
						// keep their state.
						if (typeof(T) == typeof(ReferenceElement)) //Invalidate the reference elements
							foreach (ReferenceElement element in elements.Cast<ReferenceElement>())
								element.IsValid = false;
					}
					else if (!this.ContainsKey(newKey))
						this[newKey] = new ElementCollection<T>();
				}
			}
		}
		internal void RemoveElements(IEnumerable<T> elementsToRemove, string key)
		{
			if (!string.IsNullOrEmpty(key))
			{
				// Copying first lets the caller pass the very collection being emptied without it
				// changing during enumeration.
				foreach (T element in elementsToRemove.ToList())
					RemoveElement(element, key);
			}
		}
		public bool IsPathTable { get; set; }
	}
}
