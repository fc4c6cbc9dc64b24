using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of the tests: a fresh engine world, save folder and static state for each test (each test is a new
/// launch of the app), and frames to run.</summary>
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

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", SaveDir);
		PlayerLoop.Reset();
		ClearStatics();
	}

	static void ClearStatics() { foreach (var kv in sStatics) kv.Key.SetValue(null, Copy(kv.Value)); }

	public virtual void Dispose()
	{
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
		Vector3 p = clGameRefs.pMenuCamera.pObject.GetComponent<Camera>().WorldToScreenPoint(button.transform.position);
		Input.Tap(p.x, p.y);
		Frames(3);
	}

	protected static void Frames(int count) { for (int i = 0; i < count; i++) PlayerLoop.RunFrame(1f / 60f); }
	protected static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds * 60f)); }
}
