using UnityEngine;

/// <summary>
/// A level's tips in three languages: index 0 the tip, from 1 on the strategy.
/// </summary>
public class TipInfo : ScriptableObject
{
    public string[] texts_cn;
    public string[] texts_en;
    public string[] texts_jp;
    public Sprite sprites;
}
