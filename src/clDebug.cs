/*
 * Keeps named debug values and draws them as text in a fixed box on screen. The static mLog
 * creates the single clDebug object on first use and stores each value under its name. Update
 * rebuilds the display string from all entries every frame, and OnGUI draws it.
 */
using UnityEngine;
using System.Collections.Generic;

class clDebugEntry
{
    public string       pName;
    public string       pValue;

    public clDebugEntry(string aName)
    {
        pName = aName;
    }

    public void mLog( string aValue)
    {
        pValue = aValue;
    }
}

public class clDebug : MonoBehaviour
{
    #region "Private Variables"
    private static clDebug pInstance = null;
    private string pResults;
    #endregion

    private Rect                            pDisplayRect = new Rect(10, 50, 400, 100);
    private Dictionary<string, clDebugEntry> pEntries = new Dictionary<string, clDebugEntry>();

    public static clDebug                   Instance
    {
        get
        {
            // AddComponent runs Awake at once, which records pInstance and keeps the object across
            // scene loads.
            if (pInstance == null)
            {
                pInstance = new GameObject("Debug").AddComponent<clDebug>();
                pInstance.pEntries = new Dictionary<string, clDebugEntry>();
            }

            return pInstance;
        }
    }

    private void Awake()
    {
        // A second clDebug placed in a scene is destroyed, so only one keeps displaying values.
        if (pInstance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            pInstance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void OnApplicationQuit()
    {
        pInstance = null;
    }

    #region "Unity Functions"
    void OnGUI()
    {
        GUI.Box(pDisplayRect, "Debug");
        GUI.Label(pDisplayRect, pResults);
    }

    void Update()
    {
        pResults = "\n\n";

        foreach (var pEntry in pEntries)
        {
            clDebugEntry          aDebugEntry = pEntry.Value;

            pResults += aDebugEntry.pName + " Value: " + aDebugEntry.pValue + "\n";
        }
    }
    #endregion

    #region "Public Functions"
    public static void mLog(string aName, string aValue)
    {
        // The first use of a name adds an entry; later calls with the same name only overwrite its
        // value.
        if (!Instance.pEntries.ContainsKey(aName))
        {
            Instance.pEntries[aName] = new clDebugEntry(aName);
        }

        Instance.pEntries[aName].mLog(aValue);
    }
    #endregion
}
