using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of the tests: a fresh engine world and save folder for each test, and frames to run.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", SaveDir);
		PlayerLoop.Reset();
		foreach (FieldInfo f in typeof(clGameRefs).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, null);
	}

	public virtual void Dispose()
	{
		PlayerLoop.Reset();
		try { Directory.Delete(SaveDir, true); } catch (IOException) { }
	}

	protected static void Frames(int count) { for (int i = 0; i < count; i++) PlayerLoop.RunFrame(1f / 60f); }
	protected static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds * 60f)); }
}
