// Stand-in for the niconico SDK (NicoSdk, a live-broadcast service).
// The service is not here: its views show nothing and nothing is streamed, but they raise the SDK's events, so that
// the game's handlers run. The portal view opens, goes on to its broadcast (the publish menu) and closes; the publish
// menu makes a publisher ready (ReadyForPublishing), or, while it publishes, stops it (StoppedPublishing); the
// publisher's start raises StartedPublishing.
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

		// The publisher of the broadcast set up, if any; nothing is filmed, so there is no camera.
		public NicoNicoPublisher Publisher { get; private set; }
		public Camera Camera { get; private set; }

		public void ShowPortalView(List<string> pickupContents, string title, string description, List<string> tags)
		{
			Debug.Log("niconico: the portal view opens");
			WillOpenView?.Invoke();
			OpenedView?.Invoke();
			ShowPublishMenu();
			WillCloseView?.Invoke();
			ClosedView?.Invoke();
		}

		public void ShowPublishMenu()
		{
			if (Publisher != null && Publisher.m_Publishing)
			{
				Debug.Log("niconico: the broadcast stops");
				Publisher = null;
				StoppedPublishing?.Invoke();
				return;
			}
			Publisher = new NicoNicoPublisher(this);
			ReadyForPublishing?.Invoke(Publisher);
		}

		internal void RaiseStartedPublishing() { StartedPublishing?.Invoke(); }

		public class User
		{
			public string UserId;
			public string NickName;
		}
	}

	public class NicoNicoPublisher
	{
		public Rect CommentStageRect;
		readonly NicoNico m_Owner;
		internal bool m_Publishing;

		internal NicoNicoPublisher(NicoNico owner) { m_Owner = owner; }

		public void StartPublishing()
		{
			Debug.Log("niconico: the broadcast starts (nothing is streamed)");
			m_Publishing = true;
			m_Owner.RaiseStartedPublishing();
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
