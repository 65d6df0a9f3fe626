/*
 * Holds the one instance of a plain manager class: CreateInstance makes it, GetInstance returns it,
 * or null before it is made.
 */
using System;

public class Singleton<T> where T : class {
	private static T mInstance;

	public static T GetInstance() {
		return mInstance;
	}

	public static T CreateInstance() {
		mInstance = (T)Activator.CreateInstance(typeof(T), true);
		return mInstance;
	}
}
