// Stand-in for the engine's Java bridge: a class is the stub of that full Java name, reached by reflection.
using System;

namespace UnityEngine;

public static class AndroidJNIHelper { public static bool debug; }

public class AndroidJavaObject(object instance, Type type)
{
	public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));
	public void Call(string methodName, params object[] args) => Invoke(instance, methodName, args);
	public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(instance, methodName, args));
	public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);
	public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(null, methodName, args));

	object Invoke(object target, string methodName, object[] args) => type.GetMethod(methodName).Invoke(target, args);

	// A Java object comes back wrapped; null, ints, bools and strings as they are.
	static T Wrap<T>(object value) =>
		typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject(value, value.GetType()) : (T)value;
}

public class AndroidJavaClass(string className) : AndroidJavaObject(null, typeof(AndroidJavaClass).Assembly.GetType(className, true));
