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
		ClearRefs();
	}

	static void ClearRefs() { foreach (FieldInfo f in typeof(clGameRefs).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, null); }

	public virtual void Dispose()
	{
		PlayerLoop.Reset();
		try { Directory.Delete(SaveDir, true); } catch (IOException) { }
	}

	/// <summary>Starts the game as the start program does and runs until the main menu is up and settled (at most 20 s).</summary>
	protected static void Boot()
	{
		ClearRefs();
		PlayerLoop.LoadScene("Scene");
		for (int i = 0; i < 1200 && !MenuIdle(clMenuManager.SUB_IDX_MAIN_MENU); i++) Frames(1);
		Frames(60);
	}

	protected static bool MenuIdle(int index)
	{
		clMenuManager m = clMenuManager.GetInstance();
		return m != null && m.pCurrentState == clMenuManager.STATE.IDLE && m.activeSubMenuIndex == index;
	}

	/// <summary>Taps the centre of a menu object's collider, as a finger on the screen would, and runs the frames it takes.</summary>
	protected static void Tap(GameObject button)
	{
		Vector3 p = clGameRefs.pMenuCamera.pObject.GetComponent<Camera>().WorldToScreenPoint(button.transform.position);
		Input.Tap(p.x, p.y);
		Frames(3);
	}

	protected static void Frames(int count) { for (int i = 0; i < count; i++) PlayerLoop.RunFrame(1f / 60f); }
	protected static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds * 60f)); }
}
