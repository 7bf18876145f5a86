// Stand-in for Infragistics.Shared (not available from any registry): the keyed sub-object base
// and the keyed collection the other stand-ins hold their bands, columns, tools, panels, tabs and panes in.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Shared
{
	/// <summary>Base of every keyed part (column, tool, panel, tab, pane).</summary>
	public abstract class KeyedSubObjectBase
	{
		private string m_Key = "";
		private object m_Tag;

		public virtual string Key
		{
			get { return m_Key; }
			set { m_Key = value == null ? "" : value; }
		}

		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}
	}

	/// <summary>Ordered parts, reached by index or by key (keys compare case-sensitively).</summary>
	public class KeyedSubObjectsCollectionBase<T> : IEnumerable where T : KeyedSubObjectBase
	{
		protected List<T> m_List = new List<T>();

		public int Count
		{
			get { return m_List.Count; }
		}

		public T this[int index]
		{
			get { return m_List[index]; }
		}

		public T this[string key]
		{
			get
			{
				T item = Find(key);
				if (item == null)
					throw new ArgumentException("Key not found: '" + key + "'", "key");
				return item;
			}
		}

		public bool Exists(string key)
		{
			return Find(key) != null;
		}

		public int IndexOf(object item)
		{
			return m_List.IndexOf(item as T);
		}

		public bool Contains(object item)
		{
			return m_List.Contains(item as T);
		}

		protected T Find(string key)
		{
			foreach (T item in m_List)
				if (item.Key == key)
					return item;
			return null;
		}

		protected virtual void OnAdded(T item)
		{
		}

		protected virtual void OnRemoved(T item)
		{
		}

		internal T AddItem(T item)
		{
			m_List.Add(item);
			OnAdded(item);
			return item;
		}

		public void Remove(T item)
		{
			if (m_List.Remove(item))
				OnRemoved(item);
		}

		public virtual void Clear()
		{
			List<T> old = new List<T>(m_List);
			m_List.Clear();
			foreach (T item in old)
				OnRemoved(item);
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}
}
