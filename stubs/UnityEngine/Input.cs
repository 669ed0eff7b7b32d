// Stand-in for UnityEngine.Input, Touch and TouchPhase: the touches the host feeds through
// EngineHost (TouchBegin / TouchMove / TouchEnd / Tap), none by default. A touch is Began in the
// first frame that sees it, Moved in a frame after it moved, Stationary otherwise, Ended in the
// frame after it was lifted, and gone the frame after that.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		internal int m_FingerId;
		internal Vector2 m_Position;
		internal Vector2 m_PositionDelta;
		internal TouchPhase m_Phase;

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public Vector2 deltaPosition { get { return m_PositionDelta; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public sealed class Input
	{
		internal sealed class FedTouch
		{
			public int fingerId;
			public Vector2 position;
			public Vector2 frameStart;
			public bool seen;      // a frame has shown it as Began
			public bool moved;     // moved since the last frame
			public bool lifted;    // the host ended it
			public bool ended;     // a frame has shown it as Ended
			public bool endAfterNextFrame; // a tap: Began for one frame, Ended the next
		}

		static readonly List<FedTouch> s_fed = new List<FedTouch>();
		static Touch[] s_frame = new Touch[0];

		public static int touchCount { get { return s_frame.Length; } }

		public static Touch GetTouch(int index) { return s_frame[index]; }

		public static Touch[] touches { get { return (Touch[])s_frame.Clone(); } }

		// ---- host side ----

		static FedTouch Get(int fingerId)
		{
			foreach (FedTouch t in s_fed)
				if (t.fingerId == fingerId && !t.lifted) return t;
			return null;
		}

		internal static void Begin(int fingerId, Vector2 pos)
		{
			FedTouch old = Get(fingerId);
			if (old != null) old.lifted = true;
			FedTouch t = new FedTouch();
			t.fingerId = fingerId;
			t.position = pos;
			t.frameStart = pos;
			s_fed.Add(t);
		}

		internal static void Move(int fingerId, Vector2 pos)
		{
			FedTouch t = Get(fingerId);
			if (t == null) return;
			t.position = pos;
			t.moved = true;
		}

		internal static void End(int fingerId)
		{
			FedTouch t = Get(fingerId);
			if (t == null) return;
			if (!t.seen) t.endAfterNextFrame = true;
			else t.lifted = true;
		}

		internal static int FreeFingerId()
		{
			int id = 0;
			while (true)
			{
				bool used = false;
				foreach (FedTouch t in s_fed)
					if (t.fingerId == id && !t.ended) { used = true; break; }
				if (!used) return id;
				id++;
			}
		}

		internal static void Tap(Vector2 pos)
		{
			int id = FreeFingerId();
			Begin(id, pos);
			s_fed[s_fed.Count - 1].endAfterNextFrame = true;
		}

		/// <summary>Builds this frame's touches from what the host fed.</summary>
		internal static void BeginFrame()
		{
			List<Touch> frame = new List<Touch>();
			foreach (FedTouch t in s_fed)
			{
				Touch touch = new Touch();
				touch.m_FingerId = t.fingerId;
				touch.m_Position = t.position;
				touch.m_PositionDelta = new Vector2(t.position.x - t.frameStart.x, t.position.y - t.frameStart.y);
				if (!t.seen)
				{
					touch.m_Phase = TouchPhase.Began;
					touch.m_PositionDelta = new Vector2(0f, 0f);
					t.seen = true;
				}
				else if (t.lifted)
				{
					touch.m_Phase = TouchPhase.Ended;
					t.ended = true;
				}
				else if (t.moved) touch.m_Phase = TouchPhase.Moved;
				else touch.m_Phase = TouchPhase.Stationary;
				t.moved = false;
				t.frameStart = t.position;
				frame.Add(touch);
			}
			s_frame = frame.ToArray();
		}

		/// <summary>After a frame: touches shown as Ended go away; taps are lifted.</summary>
		internal static void EndFrame()
		{
			s_fed.RemoveAll(t => t.ended);
			foreach (FedTouch t in s_fed)
				if (t.seen && t.endAfterNextFrame) t.lifted = true;
		}

		internal static void Clear()
		{
			s_fed.Clear();
			s_frame = new Touch[0];
		}
	}
}
