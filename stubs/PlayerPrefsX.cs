// Stand-in for PlayerPrefsX, a community script that stores a bool in PlayerPrefs as 1 or 0. Written from its
// callers (LevelSelectionLogic and Data).
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;

    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
}
