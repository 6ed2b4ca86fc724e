// Starts the game as the engine would and plays level 1: the level info page, the start button,
// then the thing dragged onto its point. What it prints comes from the game's own code.
using UnityEngine;
using UnityEngine.UI;

DemoScene.Load();
Transform panels = GameObject.Find("UICanvas").transform.GetChild(1);
panels.GetChild(0).GetComponent<SelectPageManager>().InitSelectPage(1);
Debug.Log("level page: " + panels.GetChild(0).GetChild(6).GetComponent<Text>().text);
Host.Frame();
panels.GetChild(0).GetChild(3).GetComponent<Button>().onClick.Invoke();
Host.Frame(2);
Debug.Log("level shown: " + GameObject.Find("SceneCanvas").transform.GetChild(1).GetChild(0).name);

GameObject thing = GameObject.Find("Thing");
Host.Press(new Vector2(540, 960), thing);
Host.Frame();
Host.Move(new Vector2(924, 960));
Host.Frame();
Host.Release(new Vector2(924, 960), thing);
Host.Frame(2);

Transform winOrDie = panels.GetChild(1).Find("WinOrDie");
Debug.Log("WinOrDie shown: " + winOrDie.gameObject.activeSelf + ", ending picture: " + winOrDie.GetChild(0).GetComponent<Image>().sprite.name);
foreach (string key in new[] { "level1Cleared", "endislock0", "starislock0", "nowlockLevel" })
{
    Debug.Log("saved " + key + " = " + PlayerPrefs.GetInt(key));
}
