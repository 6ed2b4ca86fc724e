/*
 * Each time this object is enabled, activates the one child object matching the injected current
 * language (Chinese, English or Japanese) and deactivates the other two.
 */
using UnityEngine;
using Zenject;

public class MultiLanguageGameObjectController : MonoBehaviour {
    public GameObject Chinese;
    public GameObject English;
    public GameObject Japanese;
    [Inject]
    GameLanguageManager _glm;
    private void OnEnable()
    {
        // A language value outside these three cases leaves all three objects exactly as they
        // were.
        switch (_glm.CurrentLanguage)
        {
            case GameLanguageManager.SupportedLanguage.Chinese:
                Chinese.SetActive(true);
                English.SetActive(false);
                Japanese.SetActive(false);
                break;

            case GameLanguageManager.SupportedLanguage.English:
                Chinese.SetActive(false);
                English.SetActive(true);
                Japanese.SetActive(false);
                break;
            case GameLanguageManager.SupportedLanguage.Japanese:
                Chinese.SetActive(false);
                English.SetActive(false);
                Japanese.SetActive(true);
                break;
        }
    }

}
