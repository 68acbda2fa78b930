// Stand-in for the niconico SDK (NicoSdk, a live-broadcast service).
// Nothing connects: the service cannot be reached, so no view opens and no broadcast starts,
// and none of the events is raised.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NicoSdk
{
	public class NicoNico
	{
		public static readonly NicoNico SharedInstance = new NicoNico();

		public event Action WillOpenView;
		public event Action OpenedView;
		public event Action WillCloseView;
		public event Action ClosedView;
		public event Action<NicoNicoPublisher> ReadyForPublishing;
		public event Action StartedPublishing;
		public event Action PausedPublishing;
		public event Action StoppedPublishing;

		// No broadcast is set up, so there is neither publisher nor camera.
		public NicoNicoPublisher Publisher { get; private set; }
		public Camera Camera { get; private set; }

		public void ShowPortalView(List<string> pickupContents, string title, string description, List<string> tags)
		{
			Debug.LogWarning("niconico: the service cannot be reached; the portal view is not shown");
		}

		public void ShowPublishMenu()
		{
			Debug.LogWarning("niconico: the service cannot be reached; the publish menu is not shown");
		}

		public class User
		{
			public string UserId;
			public string NickName;
		}
	}

	public class NicoNicoPublisher
	{
		public Rect CommentStageRect;

		public void StartPublishing()
		{
			Debug.LogWarning("niconico: the service cannot be reached; publishing does not start");
		}

		public class Comment
		{
			public int Number;
			public string Text;
		}

		public class Program
		{
			public class Statistics
			{
				public int WatchCount;
				public int CommentCount;
				public int TimeshiftReservationCount;
			}
		}
	}
}
