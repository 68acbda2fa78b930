// Stand-in for the Unity engine: AndroidJavaObject. There is no Android device here: construction
// works; every call is logged and answers default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string m_ClassName;
		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			Debug.Log("AndroidJavaObject: new " + className + "(" + Join(args) + ")");
		}
		static string Join(object[] args) { return args == null ? "" : string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())); }
		public void Call(string methodName, params object[] args) { Debug.Log("AndroidJavaObject: " + m_ClassName + "." + methodName + "(" + Join(args) + ")"); }
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
	}
}
