/*
 * Counts holders per lock type in a shared array guarded by a ReaderWriterLock. Lock adds one,
 * Release subtracts one, and IsLock or IsAnyLock report nonzero counts. Nothing blocks, so callers
 * such as LoadTransition poll each frame until the count they care about reaches zero.
 */
using System;
using System.Threading;

public static class MutexTool
{
	static MutexTool()
	{
		LockControll = new ReaderWriterLock();
		// One slot per type before MAX, six in all.
		Counter = new int[(int)Type.MAX]{
			0,0,0,0,0,0
		};
		Array.Clear(Counter,0,(int)Type.MAX);
	}
	
	public static bool IsLock( Type type )
	{
		return GetCount(type) > 0;
	}

	public static bool IsAnyLock()
	{
		for(int i=0,m=(int)Type.MAX;i<m;i++)
		{
			if(Counter[i] > 0)
				return true;
		}
		return false;
	}
	
	public static int GetCount( Type type )
	{
		int ret = 0;
		// -1 waits with no timeout; reads use the writer lock too.
		LockControll.AcquireWriterLock(-1);
		ret = Counter[ (int)type ];
		LockControll.ReleaseWriterLock();
		return ret;
	}

	public static void Lock( Type type )
	{
		LockControll.AcquireWriterLock(-1);
		Counter[ (int)type ] ++;
		LockControll.ReleaseWriterLock();
	}

	public static void Release( Type type )
	{
		LockControll.AcquireWriterLock(-1);
		int t = (int) type;
		// Extra Release calls leave the count at zero.
		if(Counter[ t ] > 0)
			Counter[ t ] --;
		LockControll.ReleaseWriterLock();
	}
	
	private static ReaderWriterLock LockControll;
	private static int[] Counter;

	public enum Type
	{
		WaitForPost,
		WaitForLoadUrl,
		LoadTransition,
		Connect,
		WebView,
		AssetBundle,

		MAX
	}
}
