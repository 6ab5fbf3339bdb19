/*
 * Static gate in front of Unity's Debug calls: errors and warnings pass while m_IsOpenDebug is
 * true, and Log also needs m_IsOpenLog, which starts false.
 */
using UnityEngine;

public class DebugHandler {
	private static bool m_IsOpenLog;
	private static bool m_IsOpenDebug = true;

	public static void LogError( object msg ) {
		if(m_IsOpenDebug)
			Debug.LogError( msg );
	}

	public static void LogWarning( object msg ) {
		if(m_IsOpenDebug)
			Debug.LogWarning( msg );
	}

	public static void Log( object msg ) {
		if(m_IsOpenDebug && m_IsOpenLog)
			Debug.Log( msg );
	}

}
