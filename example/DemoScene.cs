// The host's part: builds one small scene the way the game's code walks it and registers level 1,
// then the engine stand-in loads it with SceneContext + GameInstaller.
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public static class DemoScene
{
    /// <summary>
    /// Each new object goes last under parent, so the order of calls below is the child order the
    /// game reads by index.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// UICanvas (child 1: the level select page, then the game panel with "WinOrDie"), SceneCanvas
    /// ("SceneCamera", then the level root), "Game" (CQ, SoundController, BagCon) and level 1, plus
    /// what build adds; returns the scene's container.
    /// </summary>
    public static DiContainer Load(Action build = null)
    {
        // Host.LoadScene runs the callback before it returns, so context is set by the time the
        // return below reads it.
        SceneContext context = null;
        Host.LoadScene(() =>
        {
            GameObject contextObject = new GameObject("SceneContext");
            context = contextObject.AddComponent<SceneContext>();
            context.Installers.Add(contextObject.AddComponent<GameInstaller>());

            GameObject ui = new GameObject("UICanvas");
            // Background takes child 0, so Panels is child 1, the index GameSceneManager and the
            // program use.
            Child(ui, "Background");
            GameObject panels = Child(ui, "Panels");
            GameObject select = Child(panels, "SelectLevel", typeof(SelectPageManager));
            // Inactive during the load, so Host.LoadScene gives its components no Awake or
            // OnEnable.
            select.SetActive(false);
            foreach (string name in new[] { "Stars1", "Stars2", "Stars3", "Start", "Back", "Picture", "Title", "Stars4" })
            {
                GameObject go = Child(select, name);
                // Only Stars names reach name[5], the digit that counts their stars: Stars3 gets
                // Star0 to Star2, each with a Lit child; the StartsWith test keeps Back from
                // indexing past its end.
                for (int i = 0; name.StartsWith("Stars") && i < name[5] - '0'; i++) Child(Child(go, "Star" + i), "Lit");
            }
            // Children come out as Stars1, Stars2, Stars3, Start, Back, Picture, Title, Stars4, so
            // Start is child 3 and Title child 6.
            GameObject start = select.transform.Find("Start").gameObject;
            start.AddComponent<LoadLevelSceneAction>();
            // A click completes Start's node, which runs each NodeCompleteAction on it, here
            // LoadLevelSceneAction.
            start.AddComponent<Button>().onClick.AddListener(start.AddComponent<NodeController>().CheckCompletion);
            select.transform.Find("Title").gameObject.AddComponent<Text>();

            GameObject gamePanel = Child(panels, "GamePanel");
            gamePanel.SetActive(false);
            GameObject bag = Child(gamePanel, "Bag");
            GameObject winOrDie = Child(gamePanel, "WinOrDie");
            Child(winOrDie, "End", typeof(Image));
            var panel = winOrDie.AddComponent<CQWinOrDiePanel>();
            panel.LookADButton = Child(winOrDie, "LookAD");
            panel.TipPanel = Child(winOrDie, "TipPanel");
            winOrDie.SetActive(false);

            GameObject scene = new GameObject("SceneCanvas");
            // SceneCamera is child 0, so Level is child 1, the level root that ShowScene fills.
            Child(scene, "SceneCamera", typeof(Camera)).transform.localPosition = new Vector3(0, 0, -10);
            Child(scene, "Level");

            GameObject game = new GameObject("Game", typeof(AudioSource));
            CQ cq = game.AddComponent<CQ>();
            cq.ends = new[] { new Sprite { name = "End0" }, new Sprite { name = "End1" } };
            cq.items = new[] { new Sprite { name = "Item0" }, new Sprite { name = "Item1" } };
            game.AddComponent<SoundController>().acs = new[] { new AudioClip { name = "click" }, new AudioClip { name = "lose" }, new AudioClip { name = "win" } };
            game.AddComponent<BagCon>().panel = bag;

            GameObject assets = new GameObject("Assets");
            // An inactive holder keeps the level prefab's components asleep; ShowScene
            // instantiates a copy under the level root.
            assets.SetActive(false);
            GameObject level = Child(assets, "Level1", typeof(InitLevelDataManager));
            GameObject win = Child(level, "Win", typeof(NodeController), typeof(CQWin));
            var thing = Child(level, "Thing").AddComponent<CQtuozhuangToPoint>();
            // With camera size 5 on a 1080 by 1920 screen a pixel is 10/1920 units, so the
            // program's drag from the centre, x 540, to 924 lands at (924 - 540) * 10 / 1920 = 2.
            thing.toPoint = new Vector2(2, 0);
            thing.ActionAfterFinish = win.GetComponent<NodeController>();
            // Resources.Load returns this registered asset for the path before looking for a file.
            Host.AddAsset("Data/Levels/1", new SceneInfo { Level = 1, prefab = level });

            // Runs inside the load, so objects it adds get Awake and OnEnable with the rest.
            build?.Invoke();
        });
        return context.Container;
    }
}
