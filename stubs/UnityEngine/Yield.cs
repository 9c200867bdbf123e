// Stand-in for the Unity engine: what a coroutine can yield, and WWW for reading a local file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal Func<bool> ready;
		internal bool atEndOfFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			routines.Push(routine);
		}
	}

	/// <summary>Reads the file at the given path (a file:// address or a plain path) at once.</summary>
	public class WWW
	{
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			try
			{
				text = File.ReadAllText(path);
			}
			catch (Exception ex)
			{
				error = ex.Message;
			}
		}
	}
}
