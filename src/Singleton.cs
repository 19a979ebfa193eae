using UnityEngine;

// implements the singleton pattern
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// Each derived type T has its own static field.
	/// </summary>
	protected static T _instance;
	public static T Instance
	{
		// grab the instance to this script or its derived class
		get
		{
			// initialize it if it isn't set
			if (_instance == null)
			{
				// if we can't find it, then this object isn't present in the scene
				_instance = FindObjectOfType<T>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// A duplicate is destroyed and skips OnAwake.
	/// </summary>
	protected virtual void Awake()
	{
		// if someone tries to spawn another instance of this script
		// then destroy the 2nd object but the singleton will only work if this check exist
		if (Instance != this)
		{
			// destroy everything on gameobject
			Destroy(gameObject);
			return;
		}

		OnAwake();
	}

	protected abstract void OnAwake();
}
