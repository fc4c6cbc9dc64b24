using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of the tests: a fresh engine world, save folder and static state for each test (each test is a new
/// launch of the app), the log captured, frames to run and the helpers the tests share.</summary>
public abstract class GameTest : IDisposable
{
	static readonly Dictionary<FieldInfo, object> sStatics = typeof(clGameRefs).Assembly.GetTypes()
		.Concat(typeof(Social).Assembly.GetTypes().Where(t => t.Namespace != "UnityEngine" || t == typeof(Social)))
		.Where(t => !t.ContainsGenericParameters).SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));

	// A fresh copy of an array or collection, so that what one test adds stays out of the next.
	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		ConstructorInfo c = v == null || v is string ? null : v.GetType().GetConstructors().FirstOrDefault(x => x.GetParameters().Length == 1 && !x.GetParameters()[0].ParameterType.IsValueType && x.GetParameters()[0].ParameterType.IsInstanceOfType(v));
		return c != null ? c.Invoke(new[] { v }) : v;
	}
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter mLog = new StringWriter();
	readonly TextWriter mOut = Console.Out;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", SaveDir);
		PlayerLoop.Reset();
		ClearStatics();
		Console.SetOut(mLog);
	}

	static void ClearStatics() { foreach (var kv in sStatics) kv.Key.SetValue(null, Copy(kv.Value)); }

	public virtual void Dispose()
	{
		Console.SetOut(mOut);
		PlayerLoop.Reset();
		try { Directory.Delete(SaveDir, true); } catch (IOException) { }
	}

	/// <summary>Starts the game as the start program does and runs until the main menu is up and settled (at most 20 s).</summary>
	protected static void Boot()
	{
		foreach (FieldInfo f in typeof(clGameRefs).GetFields()) f.SetValue(null, null);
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
		Vector3 p = ScreenPoint(button);
		Input.Tap(p.x, p.y);
		Frames(3);
	}

	/// <summary>Where a menu object stands on the screen, in pixels.</summary>
	protected static Vector3 ScreenPoint(GameObject o) { return clGameRefs.pMenuCamera.pObject.GetComponent<Camera>().WorldToScreenPoint(o.transform.position); }

	/// <summary>Quits and starts the game again over the files saved so far.</summary>
	protected static void Restart()
	{
		PlayerLoop.Reset();
		Boot();
	}

	/// <summary>Boots, sets the tutorial flag (on for a first run) and anything else, then taps the main menu's Play.</summary>
	protected static void BootAndPlay(bool tutorial, Action setup)
	{
		Boot();
		Profile.mSetTutorial(tutorial);
		if (setup != null) setup();
		Tap(GameObject.Find("BtnPlay"));
	}

	/// <summary>Boots over a profile saved before the start, as a previous session would have left it.</summary>
	protected static void BootSaved(Action<clProfileManager> set)
	{
		clProfileManager p = new GameObject("Before").AddComponent<clProfileManager>();
		set(p);
		p.mSaveData();
		Restart();
	}

	/// <summary>Boots a returning player (tutorial done, today's daily reward taken, so the main menu comes up bare),
	/// with any further setup of the saved profile.</summary>
	protected static void BootReturning(Action<clProfileManager> setup = null)
	{
		BootSaved(p =>
		{
			p.mSetDailyRewardCurrentDayIndex(0);
			p.mSetDailyRewardTargetTime(0, DateTime.Now.AddDays(1));
			p.mSetTutorial(false);
			if (setup != null) setup(p);
		});
	}

	/// <summary>What the game wrote to the console (the log) in this test.</summary>
	protected string Log { get { return mLog.ToString(); } }
	/// <summary>Whether the log holds the text.</summary>
	protected bool Logged(string text) { return Log.Contains(text); }

	/// <summary>The running game's profile manager.</summary>
	protected static clProfileManager Profile { get { return clGameRefs.pProfileManager; } }
	/// <summary>The profile as saved: a new profile manager loads the file.</summary>
	protected static clProfileManager Saved() { return new GameObject("SavedProfile").AddComponent<clProfileManager>(); }
	/// <summary>The sub-menu shown.</summary>
	protected static clSubMenu Menu { get { return clMenuManager.GetInstance().pSubMenu; } }
	/// <summary>The open popup of this type, if any.</summary>
	protected static T Popup<T>() where T : clPopup { return clMenuManager.GetInstance().pPopupManager.GetComponentInChildren<T>(); }
	/// <summary>An object of this type anywhere in the world, if any.</summary>
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>Sets a static field of the game (private ones too) to a value a test needs.</summary>
	protected static void Static<T>(string field, object value)
	{
		typeof(T).GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>Makes the first mission that counts the given event the active one.</summary>
	protected static void Mission(int missionEvent)
	{
		clMissionSystem.missionSlot = new clMissionDefs.stMissionData { slotActive = 1, missionID = Array.FindIndex(clMissionDefs.missionDefinitions, d => d.missionEvent == missionEvent) };
	}

	/// <summary>Runs frames until the condition holds (at most the given number) and asserts that it does.</summary>
	protected static void Until(Func<bool> done, int frames = 1200) { for (int i = 0; i < frames && !done(); i++) Frames(1); Assert.True(done()); }

	/// <summary>After a Get gems tap: the rewarded video plays, its prize spinner (with prizes of the given type) is
	/// spun; returns the amount of the prize it stopped on.</summary>
	protected int SpinVideoReward(clSpinnerPrize.ePrizeType prizeType = clSpinnerPrize.ePrizeType.CURRENCY)
	{
		Until(() => Popup<clPopupSpinner>() != null, 300);
		clPopupSpinner spinner = Popup<clPopupSpinner>();
		foreach (clSpinnerPrize prize in spinner.prizeList) prize.prizeType = prizeType;
		Assert.True(Logged("Heyzap: rewarded video shown"));
		Assert.Null(Find<clPopupNoButtons>());
		Seconds(1.5f); // the hand comes after the prizes
		Tap(spinner.handObject);
		Assert.Equal(clPopupSpinner.STATE_SPINNING, spinner.currentState);
		Until(() => !spinner, 1800);
		return spinner.prizeList[spinner.currentPrizeIndex].amount;
	}

	/// <summary>Runs until the menu at this index is idle (at most 10 s), lets it settle a second and asserts it is still up.</summary>
	protected static void WaitMenu(int index) { for (int i = 0; i < 600 && !MenuIdle(index); i++) Frames(1); Seconds(1); Assert.True(MenuIdle(index)); }

	protected static void Frames(int count) { for (int i = 0; i < count; i++) PlayerLoop.RunFrame(1f / 60f); }
	protected static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds * 60f)); }
}
