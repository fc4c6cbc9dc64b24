// Stand-in for the Unity engine (UnityEngine): the application, its platform and save folder, and the log.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>The save folder: the environment variable GAME_DATA_PATH, else "save" under the working directory.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		/// <summary>
		/// Fixed at Android in this stub, whatever the host runs on; Unity reports the real
		/// platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static int targetFrameRate = -1;
		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void CaptureScreenshot(string filename, int superSize)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filename));
			File.WriteAllBytes(filename, new Texture2D(Screen.width * superSize, Screen.height * superSize).EncodeToPNG());
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
