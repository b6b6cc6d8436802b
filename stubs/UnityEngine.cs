// Stand-in for the Unity engine, the host that loads the game's scripts; Unity can't run here.
// It holds just what the scripts call and what the host's part needs: behaviours that get
// messages by name, coroutines on game time that the host moves on frame by frame, PlayerPrefs
// in memory, Debug.Log to standard output and Application.LoadLevel by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		private class Coroutine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float resumeAt;
			public bool stopped;
		}

		private const BindingFlags anyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static List<MonoBehaviour> live = new List<MonoBehaviour>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static Queue<Action> messages = new Queue<Action>();
		private static float time;

		public MonoBehaviour()
		{
			live.Add(this);
		}

		public void SendMessage(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, anyMethod, Type.EmptyTypes);
			if (method != null)
				method.Invoke(this, null);
		}

		public void StartCoroutine(string methodName, object value)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.owner = this;
			coroutine.name = methodName;
			coroutine.body = (IEnumerator)GetType().GetMethod(methodName, anyMethod).Invoke(this, new object[] { value });
			coroutines.Add(coroutine);
			Resume(coroutine);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine coroutine in coroutines)
				if (coroutine.owner == this && coroutine.name == methodName)
					coroutine.stopped = true;
		}

		private static void Resume(Coroutine coroutine)
		{
			if (coroutine.body.MoveNext() && !coroutine.stopped)
			{
				WaitForSeconds wait = coroutine.body.Current as WaitForSeconds;
				coroutine.resumeAt = wait == null ? time : time + wait.seconds;
			}
			else
				coroutines.Remove(coroutine);
		}

		// A plug-in's answer, delivered on the next frame as Unity delivers a plug-in's messages.
		public static void QueueMessage(Action message)
		{
			messages.Enqueue(message);
		}

		// The host's frame: plug-in answers, then game time, then due coroutines, then OnGUI.
		public static void Frame(float seconds)
		{
			for (int count = messages.Count; count > 0; count--)
				messages.Dequeue()();
			time += seconds;
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.stopped)
					coroutines.Remove(coroutine);
				else if (time >= coroutine.resumeAt)
					Resume(coroutine);
			}
			foreach (MonoBehaviour behaviour in live.ToArray())
				behaviour.SendMessage("OnGUI");
		}

		// For the tests: no behaviours, coroutines or queued answers, game time at 0.
		public static void Reset()
		{
			live.Clear();
			coroutines.Clear();
			messages.Clear();
			time = 0;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static int GetInt(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			values.TryGetValue(key, out value);
			return value as string ?? "";
		}

		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("Loading level " + name);
		}
	}
}
