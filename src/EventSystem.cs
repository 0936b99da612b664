using System;
using System.Collections.Generic;

/// <summary>
/// One shared dispatcher. An event reaches only the listeners of its exact runtime type, never
/// those of its base classes.
/// </summary>
public class EventSystem
{
	public delegate void EventDelegate<T>( T e ) where T : GameEvent;

	private class Listener
	{
		public Delegate m_oHandler;
		public Action<GameEvent> m_oCall;
	}

	private static EventSystem instance = null;

	private Dictionary<Type, List<Listener>> m_listeners = new Dictionary<Type, List<Listener>>();

	public static EventSystem Get()
	{
		if( instance == null )
		{
			instance = new EventSystem();
		}

		return instance;
	}

	public void AddListener<T>( EventDelegate<T> handler ) where T : GameEvent
	{
		List<Listener> listeners;
		if( !m_listeners.TryGetValue( typeof(T), out listeners ) )
		{
			listeners = new List<Listener>();
			m_listeners.Add( typeof(T), listeners );
		}

		// Delegates compare by target and method, so the same method group given twice is one
		// listener.
		if( listeners.FindIndex( l => l.m_oHandler.Equals( handler ) ) < 0 )
		{
			Listener listener = new Listener();
			listener.m_oHandler = handler;
			listener.m_oCall = e => handler( (T)e );
			listeners.Add( listener );
		}
	}

	public void RemoveListener<T>( EventDelegate<T> handler ) where T : GameEvent
	{
		List<Listener> listeners;
		if( m_listeners.TryGetValue( typeof(T), out listeners ) )
		{
			listeners.RemoveAll( l => l.m_oHandler.Equals( handler ) );
		}
	}

	public void Dispatch( GameEvent e )
	{
		List<Listener> listeners;
		if( !m_listeners.TryGetValue( e.GetType(), out listeners ) )
		{
			return;
		}

		// Handlers may add or remove listeners: the copy is walked, listeners added meanwhile wait
		// for the next dispatch and those removed meanwhile are skipped.
		foreach( Listener listener in listeners.ToArray() )
		{
			if( listeners.Contains( listener ) )
			{
				listener.m_oCall( e );
			}
		}
	}
}
