/*
 * Keeps one static busy flag and per-name request counts that are shared by every instance. IsUse
 * increments the name's count and claims the flag if it is free, returning the earlier flag value.
 * Release decrements the count, never below zero, and clears the flag whichever name holds it.
 */
using System.Threading;
using System.Collections.Generic;
using UnityEngine;

// 排他的WWWを実装するためのクラス
public class WWWmutex
{
	static string use_name;
	static Dictionary<string,int> count;
	private ReaderWriterLock rw = new ReaderWriterLock();

	public WWWmutex() {
		if(count == null)
			count = new Dictionary<string, int>();
	}
	
	static bool use = false;
	public bool IsUse(string name) {
		rw.AcquireWriterLock(-1);
		if(!count.ContainsKey(name)) {
			count.Add(name, 1);
		}
		else {
			count[name]++;
		}
		// The earlier value is returned: with the flag free, the first caller gets false and takes
		// it, and the next gets true.
		bool ret = use;
		if(!use) {
			use = true;
			use_name = name;
		}
		rw.ReleaseWriterLock();
		string a = "Lock:";
		foreach(KeyValuePair<string,int> it in count) {
			a += " " + it.Key +": "+it.Value;
		}
		Debug.LogWarning("<color=yellow>"+a+"</color>");
		return ret;
	}
	public int GetCount(string name=null) {
		int ret = 0;
		rw.AcquireWriterLock(-1);
		// A null name sums the counts of all names.
		if(name == null) {
			foreach(KeyValuePair<string,int> it in count) {
				ret += it.Value;
			}
		}
		else if(count.ContainsKey(name))
			ret = count[name];
		rw.ReleaseWriterLock();
		return ret;
	}
	public void Use(string name) {
		Debug.Log("WWWMutex use: " + name);
	}
	public void Release(string name) {
		rw.AcquireWriterLock(-1);
		if(!count.ContainsKey(name)) {
			// An unknown name is recorded with a count of 0.
			count.Add(name, 0);
		}
		else {
			if(count[name] > 0)
				count[name]--;
		}
		Debug.Log("WWWMutex release: "+ name);
		// The flag is cleared even when the name differs from use_name.
		use = false;
		rw.ReleaseWriterLock();
	}
	public static bool GetUse() {
		return use;
	}
}
