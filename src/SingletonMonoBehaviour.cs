/*
 * Holds the one instance of a manager component: CreateInstance puts it on a new object that
 * survives scene loads, GetInstance returns it, or null before it is made or once destroyed.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T mInstance;

	public static T GetInstance() {
		return mInstance;
	}

	public static T CreateInstance() {
		GameObject instanceObject = new GameObject(typeof(T).Name);
		DontDestroyOnLoad(instanceObject);
		mInstance = instanceObject.AddComponent<T>();
		return mInstance;
	}
}
