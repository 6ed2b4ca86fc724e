/*
 * When clicked, sets the injected language to the inspector value, then switches both canvases off
 * and on so their OnEnable handlers re-apply the new language.
 */
using UnityEngine;
using Zenject;

public class ChangeGameLanguage : MonoBehaviour
{
    [Inject]
    GameLanguageManager _glm;
    public GameLanguageManager.SupportedLanguage supportedLanguage;

    public void ChangeGameLanguageOnClicked()
    {
        // GameObject.Find only locates active objects, so both canvases must be active when this
        // runs.
        GameObject sceneCanvas = GameObject.Find("SceneCanvas");
        GameObject uiCanvas = GameObject.Find("UICanvas");
        _glm.CurrentLanguage = supportedLanguage;
        sceneCanvas.SetActive(false);
        uiCanvas.SetActive(false);
        sceneCanvas.SetActive(true);
        uiCanvas.SetActive(true);
    }
}
