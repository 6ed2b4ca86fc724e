using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Shows levels under SceneCanvas's child 1 and switches the panels under UICanvas's child 1
/// (child 0 the level select page, child 1 the game panel holding "WinOrDie").
/// </summary>
public class GameSceneManager
{
    [Inject]
    private DiContainer _container;

    public void ShowScene(SceneInfoBase sceneInfo)
    {
        Transform levelRoot = GameObject.Find("SceneCanvas").transform.GetChild(1);
        for (int i = levelRoot.childCount - 1; i >= 0; i--)
        {
            // Taken out first: the engine destroys at the end of the frame, and the new level must be
            // child 0 of the level root when its OnEnables run (GengGaiUI reads it there).
            Transform old = levelRoot.GetChild(i);
            old.SetParent(null);
            Object.Destroy(old.gameObject);
        }
        _container.InstantiatePrefab(sceneInfo.prefab, levelRoot);
    }

    public void ShowGamePanel()
    {
        Transform panels = GameObject.Find("UICanvas").transform.GetChild(1);
        panels.GetChild(0).gameObject.SetActive(false);
        panels.GetChild(1).gameObject.SetActive(true);
        panels.GetChild(1).Find("WinOrDie").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows "WinOrDie" with ending tujianIndex's picture on its child 0.
    /// </summary>
    public void Win(int tujianIndex)
    {
        Transform winOrDie = GameObject.Find("UICanvas").transform.GetChild(1).GetChild(1).Find("WinOrDie");
        winOrDie.GetChild(0).GetComponent<Image>().sprite = CQ.instance.ends[tujianIndex];
        winOrDie.gameObject.SetActive(true);
    }
}
