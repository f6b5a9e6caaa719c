// Stand-in for UnityEngine.MonoBehaviour with Invoke timers and coroutines (Coroutine, YieldInstruction, WaitForSeconds).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started, m_onEnabled;

		/// <summary>Calls the method by name after time seconds (game time); it fires even while the behaviour is disabled.</summary>
		public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.Timer(this, methodName, Time.now + time, -1)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (repeatRate <= 0.00001f)
				throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
			EngineHost.invokes.Add(new EngineHost.Timer(this, methodName, Time.now + time, repeatRate));
		}
		public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking() { return EngineHost.invokes.Exists(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return EngineHost.invokes.Exists(i => i.owner == this && i.method == methodName); }

		/// <summary>Runs the routine up to its first yield now, then each frame after Update. Yields: null (next frame),
		/// WaitForSeconds, a Coroutine or IEnumerator (waits for it), a WWW (waits until done).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			EngineHost.routines.Add(c);
			c.Step();
			return c;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineHost.routines.ToArray())
				if (c.owner == this)
					c.Stop();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal int lastFrame = -1;
		double until;
		Coroutine waitFor;
		WWW www;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Ready { get { return waitFor != null ? waitFor.done : www != null ? www.isDone : Time.now >= until - 1e-6; } }

		internal void Step()
		{
			lastFrame = Time.frameCount;
			waitFor = null;
			www = null;
			until = 0;
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) {
				Stop();
				return;
			}
			// Any other yielded value leaves no wait set, so Ready is true at once and the routine
			// goes on at its next step. Unity instead resumes WaitForEndOfFrame at the end of the
			// current frame and WaitForFixedUpdate after the next physics step.
			object y = routine.Current;
			if (y is WaitForSeconds)
				until = Time.now + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine)
				waitFor = (Coroutine)y;
			else if (y is IEnumerator)
				waitFor = owner.StartCoroutine((IEnumerator)y);
			else if (y is WWW)
				www = (WWW)y;
		}

		internal void Stop()
		{
			done = true;
			EngineHost.routines.Remove(this);
		}
	}
}
