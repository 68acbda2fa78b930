// Stands in for NGUI's EventDelegate: a callback, or a target and a method name with parameters, kept in lists and executed.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	/// <summary>
	/// This stub's parameter holds only a set value, unlike NGUI's, where a parameter can also take
	/// its value from a named field or property of another object.
	/// </summary>
	public class Parameter
	{
		public object value;
		public Type expectedType = typeof(void);
	}

	public bool oneShot;

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	MethodInfo method
	{
		get
		{
			if (mMethod == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
				mMethod = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return mMethod;
		}
	}

	/// <summary>One entry per parameter of the target method; their values are passed on Execute.</summary>
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				ParameterInfo[] infos = method != null ? method.GetParameters() : new ParameterInfo[0];
				mParameters = new Parameter[infos.Length];
				for (int i = 0; i < infos.Length; ++i) mParameters[i] = new Parameter { expectedType = infos[i].ParameterType };
			}
			return mParameters;
		}
	}

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (method == null) return false;
		Parameter[] ps = parameters;
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; ++i)
		{
			object v = ps[i].value;
			Type t = ps[i].expectedType;
			if (v == null) args[i] = t.IsValueType ? Activator.CreateInstance(t) : null;
			else if (t.IsInstanceOfType(v)) args[i] = v;
			else args[i] = Convert.ChangeType(v, t);
		}
		method.Invoke(mTarget, args);
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj is Callback cb) return mCallback != null && mCallback.Equals(cb);
		if (obj is EventDelegate d)
		{
			if (ReferenceEquals(this, d)) return true;
			if (mCallback != null) return mCallback.Equals(d.mCallback);
			return d.mCallback == null && mTarget == d.mTarget && mMethodName == d.mMethodName;
		}
		return false;
	}

	public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode(); }

	/// <summary>Executes the delegates that the list holds when called (one that a delegate adds runs next time, one
	/// that it removes does not run); one-shot delegates are removed once run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del == null || !list.Exists(d => ReferenceEquals(d, del))) continue;
			del.Execute();
			if (del.oneShot) list.RemoveAll(d => ReferenceEquals(d, del));
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		Set(list, del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
		EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		int i = list.FindIndex(d => d != null && d.Equals(callback));
		if (i < 0) return false;
		list.RemoveAt(i);
		return true;
	}
}
