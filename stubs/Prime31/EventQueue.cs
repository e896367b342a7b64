// Stand-in helper for the Prime31 plug-ins (not part of their API): the Java side of a plug-in answers
// through UnitySendMessage, which Unity delivers on the main thread in a later frame. Answers posted
// here are raised from this hidden object's Update, one frame after they were posted. The object lives
// across scene loads; a new one (after the player is reset) drops what the old game left queued.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	internal class EventQueue : MonoBehaviour
	{
		static Queue<Action> pending = new Queue<Action>();
		static EventQueue runner;

		public static void Post(Action raise)
		{
			if (runner == null)
			{
				pending.Clear();
				runner = new GameObject("Prime31EventQueue").AddComponent<EventQueue>();
				DontDestroyOnLoad(runner.gameObject);
			}
			pending.Enqueue(raise);
		}

		void Update()
		{
			for (int n = pending.Count; n > 0; n--)
				pending.Dequeue()();
		}
	}
}
