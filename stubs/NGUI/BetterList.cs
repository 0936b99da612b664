// Stand-in for NGUI's BetterList<T>: a growable list with Add and enumeration.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	private List<T> m_items = new List<T>();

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
