// Stand-in for the engine's Java bridge: an AndroidJavaClass is the stand-in class of that full Java
// name (stubs/Android), and calls reach its member of that name by reflection.
using System;

namespace UnityEngine;

public static class AndroidJNIHelper
{
	public static bool debug;
}

public class AndroidJavaObject
{
	readonly object instance;
	readonly Type type;

	internal AndroidJavaObject(object instance, Type type) => (this.instance, this.type) = (instance, type);

	public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));
	public void Call(string methodName, params object[] args) => Invoke(instance, methodName, args);
	public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(instance, methodName, args));
	public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);
	public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(null, methodName, args));

	object Invoke(object target, string methodName, object[] args) => type.GetMethod(methodName).Invoke(target, args);

	// A Java object comes back wrapped and null stays null; ints, bools and strings come as they are.
	static T Wrap<T>(object value) =>
		typeof(T) == typeof(AndroidJavaObject) && value != null ? (T)(object)new AndroidJavaObject(value, value.GetType()) : (T)value;
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass(string className) : base(null, typeof(AndroidJavaClass).Assembly.GetType(className, true)) { }
}
