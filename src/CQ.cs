using UnityEngine;

/// <summary>
/// The save store (PlayerPrefs) and the gallery pictures; slot i of a gallery shows
/// items[itemSpriteIndex[i]] or ends[endSpriteIndex[i]].
/// </summary>
public class CQ : MonoBehaviour
{
    public static CQ instance;

    public Sprite[] items;
    public Sprite[] ends;
    public int[] itemSpriteIndex;
    public int[] endSpriteIndex;

    void Awake()
    {
        instance = this;
    }

    public static void SaveGameDic(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static int LoadGameData(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static bool checkKeyExist(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public int GetItemIndexSpriteIndex(int index)
    {
        return itemSpriteIndex[index];
    }

    public int GetEndIndexSpriteIndex(int index)
    {
        return endSpriteIndex[index];
    }
}
