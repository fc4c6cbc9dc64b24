/*
 * The game's message hub: observers register for a notification name and every post of that name
 * calls the observer's method of the same name, with a clNotification argument or with none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class clNotificationCenter {
	/// <summary>
	/// Shared by every caller for the life of the program. Each name maps to its observers in
	/// registration order.
	/// </summary>
	private static Dictionary<string, List<Component>> pObservers = new Dictionary<string, List<Component>>();

	public static void AddObserver(Component aObserver, string aName) {
		if (aObserver == null || string.IsNullOrEmpty(aName)) {
			return;
		}
		List<Component> lList;
		if (!pObservers.TryGetValue(aName, out lList)) {
			lList = new List<Component>();
			pObservers[aName] = lList;
		}
		// Registering the same observer twice for a name is a no-op, so it is never called twice
		// per post.
		if (!lList.Contains(aObserver)) {
			lList.Add(aObserver);
		}
	}

	public static void RemoveObserver(Component aObserver, string aName) {
		List<Component> lList;
		if (string.IsNullOrEmpty(aName) || !pObservers.TryGetValue(aName, out lList)) {
			return;
		}
		lList.Remove(aObserver);
	}

	public static void PostNotification(Component aSender, string aName) {
		PostNotification(aSender, aName, null);
	}

	public static void PostNotification(Component aSender, string aName, Hashtable aData) {
		List<Component> lList;
		if (string.IsNullOrEmpty(aName) || !pObservers.TryGetValue(aName, out lList)) {
			return;
		}
		clNotification lNotification = new clNotification(aSender, aName, aData);
		// Delivery walks a snapshot, so handlers may add or remove observers meanwhile. The
		// Contains check skips an observer that an earlier handler removed in the same post.
		foreach (Component lObserver in lList.ToArray()) {
			if (lObserver == null) {
				// A destroyed Unity component compares equal to null. All such entries are purged
				// from the live list and skipped.
				lList.RemoveAll(lItem => lItem == null);
				continue;
			}
			if (lList.Contains(lObserver)) {
				mDeliver(lObserver, lNotification);
			}
		}
	}

	// Calls the observer's method named like the notification, private ones and inherited ones too.
	private static void mDeliver(Component aObserver, clNotification aNotification) {
		const BindingFlags cFLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		// DeclaredOnly plus the walk up the base types also finds inherited private methods. The
		// first usable match, searching the most derived type first, is the only one called.
		for (Type lType = aObserver.GetType(); lType != null; lType = lType.BaseType) {
			foreach (MethodInfo lMethod in lType.GetMethods(cFLAGS)) {
				if (lMethod.Name != aNotification.pName) {
					continue;
				}
				ParameterInfo[] lParams = lMethod.GetParameters();
				object[] lArgs;
				if (lParams.Length == 0) {
					lArgs = null;
				}
				else if (lParams.Length == 1 && lParams[0].ParameterType.IsAssignableFrom(typeof(clNotification))) {
					lArgs = new object[] { aNotification };
				}
				else {
					continue;
				}
				try {
					lMethod.Invoke(aObserver, lArgs);
				}
				catch (TargetInvocationException e) {
					Debug.Log(e.InnerException);
				}
				return;
			}
		}
	}
}
