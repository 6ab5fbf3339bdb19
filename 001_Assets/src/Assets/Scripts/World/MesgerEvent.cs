/*
 * Keeps a static registry of multicast delegates keyed by int, with EventEnum giving names to the
 * keys. Adding combines a handler into the key's delegate, removing takes it out, and sending
 * invokes that delegate with up to three arguments. All handlers under one key must share one
 * Callback signature, because each call casts the stored delegate to the type implied by its own
 * type arguments.
 */
using System;
using System.Collections.Generic;

public sealed class MesgerEvent
{
	public enum EventEnum
	{
		/// <summary>
		/// Members without an explicit value take the previous value plus one, so adding or
		/// reordering members here changes the keys of the members after them.
		/// </summary>
		ClickSlectItem = 1000,
		ClickSelectPanelLeft,
		ClickSelectPanelRight,
		ClickSelectClearID = 1011,
		ClickSlectItemFlash = 1003,
		SendRealShipID,
		OverCoatingMainPanel,
		SendOpenCoating,
		ClickSlectItemLocal,
		InstallCoating,
		Disablebuff,
		ChangeSunkHp,
		Wreck,
		CallShowActiveSkill,
		CallShowPassiveSkill,
		AddStrongpointSight,
		StrongpointDistancedetection,
		SkillSpeedIsCanPlay,
		SkillSpeedMaintain,
		TorpedoFilled,
		TorpedoFilledIsCanPlay,
		RapidMercedesPlay,
		RapidMercedesStop,
		DistancedetectionPlay,
		DistancedetectionStop,
		VeiwPercepSkillPlay,
		VeiwPercepSkillIsCanPlay,
		PullsmokePlay,
		PullsmokeStop,
		Accelerated_fillingPlay,
		Precision_shotPlay,
		Precision_shotStop
	}

	/// <summary>
	/// Holds one delegate per key; a key whose last handler was removed keeps a null entry, which
	/// the send methods skip.
	/// </summary>
	private static Dictionary<int, Delegate> m_Event = new Dictionary<int, Delegate>();

	/// <summary>
	/// The EventEnum overloads only convert the enum to int and forward to the int overloads.
	/// </summary>
	public static void AddEvent(EventEnum num, Callback Evt)
	{
		AddEvent((int)num, Evt);
	}

	public static void AddEvent<T>(EventEnum num, Callback<T> Evt)
	{
		AddEvent((int)num, Evt);
	}

	public static void AddEvent<T, V>(EventEnum num, Callback<T, V> Evt)
	{
		AddEvent((int)num, Evt);
	}

	public static void AddEvent<T, V, U>(EventEnum num, Callback<T, V, U> Evt)
	{
		AddEvent((int)num, Evt);
	}

	public static void RemoveEvent(EventEnum num, Callback Evt)
	{
		RemoveEvent((int)num, Evt);
	}

	public static void RemoveEvent<T>(EventEnum num, Callback<T> Evt)
	{
		RemoveEvent((int)num, Evt);
	}

	public static void RemoveEvent<T, V>(EventEnum num, Callback<T, V> Evt)
	{
		RemoveEvent((int)num, Evt);
	}

	public static void RemoveEvent<T, V, U>(EventEnum num, Callback<T, V, U> Evt)
	{
		RemoveEvent((int)num, Evt);
	}

	public static void AddEvent(int num, Callback Evt)
	{
		// A missing key starts from null, and combining null with Evt yields Evt alone. If the key
		// already holds a different Callback type, the cast throws InvalidCastException.
		Callback callback = m_Event.ContainsKey(num) ? ((Callback)m_Event[num]) : null;
		m_Event[num] = (Callback)Delegate.Combine(callback, Evt);
	}

	public static void AddEvent<T>(int num, Callback<T> Evt)
	{
		Callback<T> callback = m_Event.ContainsKey(num) ? ((Callback<T>)m_Event[num]) : null;
		m_Event[num] = (Callback<T>)Delegate.Combine(callback, Evt);
	}

	public static void AddEvent<T, V>(int num, Callback<T, V> Evt)
	{
		Callback<T, V> callback = m_Event.ContainsKey(num) ? ((Callback<T, V>)m_Event[num]) : null;
		m_Event[num] = (Callback<T, V>)Delegate.Combine(callback, Evt);
	}

	public static void AddEvent<T, V, U>(int num, Callback<T, V, U> Evt)
	{
		Callback<T, V, U> callback = m_Event.ContainsKey(num) ? ((Callback<T, V, U>)m_Event[num]) : null;
		m_Event[num] = (Callback<T, V, U>)Delegate.Combine(callback, Evt);
	}

	/// <summary>
	/// Removing from an unknown key does nothing, and removing a handler that was never added
	/// leaves the delegate unchanged.
	/// </summary>
	public static void RemoveEvent(int num, Callback Evt)
	{
		if (m_Event.ContainsKey(num))
		{
			m_Event[num] = (Callback)Delegate.Remove((Callback)m_Event[num], Evt);
		}
	}

	public static void RemoveEvent<T>(int num, Callback<T> Evt)
	{
		if (m_Event.ContainsKey(num))
		{
			m_Event[num] = (Callback<T>)Delegate.Remove((Callback<T>)m_Event[num], Evt);
		}
	}

	public static void RemoveEvent<T, V>(int num, Callback<T, V> Evt)
	{
		if (m_Event.ContainsKey(num))
		{
			m_Event[num] = (Callback<T, V>)Delegate.Remove((Callback<T, V>)m_Event[num], Evt);
		}
	}

	public static void RemoveEvent<T, V, U>(int num, Callback<T, V, U> Evt)
	{
		if (m_Event.ContainsKey(num))
		{
			m_Event[num] = (Callback<T, V, U>)Delegate.Remove((Callback<T, V, U>)m_Event[num], Evt);
		}
	}

	public static void SendMessageEvt(EventEnum num)
	{
		// Sending to a key with no handlers, or whose handlers were all removed, does nothing; a
		// key registered with another signature throws on the cast.
		Callback callback = m_Event.ContainsKey((int)num) ? ((Callback)m_Event[(int)num]) : null;
		if (callback != null)
		{
			callback();
		}
	}

	public static void SendMessageEvt<T>(EventEnum num, T data)
	{
		Callback<T> callback = m_Event.ContainsKey((int)num) ? ((Callback<T>)m_Event[(int)num]) : null;
		if (callback != null)
		{
			callback(data);
		}
	}

	public static void SendMessageEvt<T, V>(EventEnum num, T data, V data1)
	{
		Callback<T, V> callback = m_Event.ContainsKey((int)num) ? ((Callback<T, V>)m_Event[(int)num]) : null;
		if (callback != null)
		{
			callback(data, data1);
		}
	}

	public static void SendMessageEvt<T, V, U>(EventEnum num, T data, V data1, U data2)
	{
		Callback<T, V, U> callback = m_Event.ContainsKey((int)num) ? ((Callback<T, V, U>)m_Event[(int)num]) : null;
		if (callback != null)
		{
			callback(data, data1, data2);
		}
	}
}
