// Stand-in for NGUI's BetterList<T>: a growable list with Add, an indexer and size.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	private List<T> m_items = new List<T>();

	public int size { get { return m_items.Count; } }

	public T this[int i]
	{
		get { return m_items[i]; }
		set { m_items[i] = value; }
	}

	public void Add(T item)
	{
		m_items.Add(item);
	}

	public IEnumerator<T> GetEnumerator()
	{
		return m_items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
