// Stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass. There is no Android device here: construction
// works; every call is logged and answers default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_ClassName;
		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			Debug.Log("AndroidJavaObject: new " + className + "(" + Join(args) + ")");
		}
		static string Join(object[] args) { return args == null ? "" : string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())); }
		void Log(string kind, string methodName, object[] args) { Debug.Log("AndroidJavaObject: " + kind + " " + m_ClassName + "." + methodName + "(" + Join(args) + ")"); }
		public void Call(string methodName, params object[] args) { Log("call", methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Log("call", methodName, args); return default(T); }
		public void CallStatic(string methodName, params object[] args) { Log("static call", methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Log("static call", methodName, args); return default(T); }
		public T Get<T>(string fieldName) { Log("get", fieldName, null); return default(T); }
		public void Set<T>(string fieldName, T val) { Log("set", fieldName, new object[] { val }); }
		public T GetStatic<T>(string fieldName) { Log("static get", fieldName, null); return default(T); }
		public void SetStatic<T>(string fieldName, T val) { Log("static set", fieldName, new object[] { val }); }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
	}
}
