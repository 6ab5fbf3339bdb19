/*
 * Gives each MonoBehaviour type T one shared instance: Instance returns the cached object, finds
 * one in the scene, or creates a persistent GameObject carrying T. Static fields belong to each
 * closed generic type, so each T has its own lock, cache and quitting flag.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour
	where T : MonoBehaviour {
	
	private static readonly object _lock = new object();
	
	private static T _instance;
	
	public static T Instance {

		get {
			// Once any T instance has been destroyed, this flag stays set and every later call
			// returns null.
			if (applicationIsQuitting) {
				Debug.LogWarning("Instance '"
				            + typeof(T) +
					"' is called on application quit.");
				return null;
			}
			lock(_lock) {
                if(_instance == null) {
                    _instance = (T)FindObjectOfType( typeof( T ) );

                    // With duplicates in the scene, the first one found is cached and returned
                    // after the error.
                    if( FindObjectsOfType( typeof( T ) ).Length > 1 ) {
                        Debug.LogError( "Instance '" + typeof( T ) +
                            "' is more than 1 singleton!" );
                        return _instance;
                    }

                    // With no T in the scene, a new object named after T is created and kept
                    // across scene loads.
                    if( _instance == null ) { 
                        var singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = typeof( T ).ToString() + "(singleton)";

                        DontDestroyOnLoad( singleton );

                    }
                }

				return _instance;
			}
		}
	}
	
	private static bool applicationIsQuitting = false;
	
	protected virtual void OnDestroy() {
		applicationIsQuitting = true;
	}
}
