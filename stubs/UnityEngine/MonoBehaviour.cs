// Stand-in for UnityEngine.MonoBehaviour (Unity 4): coroutines, Invoke timers, print.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = (IEnumerator)Player.CallMessage(this, methodName, value);
			return Player.StartCoroutine(this, routine, methodName);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(string methodName) { Player.StopCoroutines(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Player.StopCoroutine(this, routine); }
		public void StopAllCoroutines() { Player.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { Player.Invoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Player.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Player.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// This always reports the operation as done with full progress, whereas a Unity
		/// AsyncOperation reports false and progress below 1 until its load finishes.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}
}
