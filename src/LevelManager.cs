/*
 * Zenject service that maps every level asset under Resources/Data/Levels by its Level number and
 * shows a level's scene and game panel on request; NextLevel stops after level 30.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class LevelManager : Zenject.IInitializable
{
    [Zenject.Inject]
    private GameSceneManager gsm = null;
    public int nowlevel;
    const int maxLevelCount = 30;
    private Dictionary<int, SceneInfo> Levels;
    /// <summary>
    /// 加载关卡
    /// </summary>
    /// <param name="i"></param>
    public void LoadLevel(int i)
    {
        nowlevel = i;
        // Throws KeyNotFoundException if no asset has Level i.
        gsm.ShowScene(Levels[i]);
        gsm.ShowGamePanel();

        Debug.Log("当前关卡：" + nowlevel);
    }
    /// <summary>
    /// 下一关
    /// </summary>
    public void NextLevel()
    {
        if (nowlevel < maxLevelCount)
        {
            LoadLevel(nowlevel + 1);
        }
    }

    public void Initialize()
    {
        // ToDictionary throws if two assets share a Level.
        Levels = Resources.LoadAll<SceneInfo>("Data/Levels").ToDictionary(n => n.Level, n => n);

    }
}
