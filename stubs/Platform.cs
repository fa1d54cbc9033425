// Stand-in for the Unity engine's time, input, application, screen, animation and audio: only what the game's
// scripts call. The host presses keys and touches for one frame; levels, URLs and sounds are kept, not played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Unity's deltaTime is read-only and measures each frame; here it is a fixed, settable
		/// 0.02 seconds.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static KeyCode? keyDown;
		public static bool mouseDown;

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "skijump");
		public static string level, url;

		public static void LoadLevel(string name)
		{
			level = name;
			Console.WriteLine("level: " + name);
		}
		public static void LoadLevelAsync(string name) { LoadLevel(name); }
		public static void OpenURL(string address)
		{
			url = address;
			Console.WriteLine("url: " + address);
		}
	}

	public enum ScreenOrientation { AutoRotation }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static ScreenOrientation orientation;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
		/// <summary>
		/// Plays nothing; Unity would start the default clip.
		/// </summary>
		public void Play() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip oneShot) { }
	}
}
