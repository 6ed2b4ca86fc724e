/*
 * Writes the current-language string from a MultiLanguageText into a TMP_Text on this object or,
 * if there is none, into a uGUI Text, then rebuilds the parent layout. OnEnable re-applies the
 * stored Text, so toggling the object after a language change refreshes it. SetText swaps in new
 * content and applies it immediately.
 */
using UnityEngine;
using TMPro;
using Zenject;
using UnityEngine.UI;

public class MultiLanguageTextController : MonoBehaviour
{
    [Inject]
    GameLanguageManager _glm;
    public MultiLanguageText Text;
    private void OnEnable()
    {
        if (Text != null)
        {
            SetText(Text);
        }
    }

    /// <summary>
    /// A null argument is ignored, and the previously stored Text is kept.
    /// </summary>
    public void SetText(MultiLanguageText text)
    {
        if (text == null)
        {
            return;
        }

        Text = text;
        SetTextLanguage();
    }

    public void SetTextLanguage()
    {
        if (Text == null)
        {
            return;
        }

        TMP_Text tMP_Text = GetComponent<TMP_Text>();
        Text uGUI_Text = GetComponent<Text>();
        switch (_glm.CurrentLanguage)
        {
            case GameLanguageManager.SupportedLanguage.Chinese:
                // TMP_Text takes priority over uGUI Text. If neither component is present, nothing
                // is written, but the layout rebuild below still runs.
                if (tMP_Text != null)
                {
                    tMP_Text.text = Text.CN_Text;
                }
                else if (uGUI_Text != null)
                {
                    uGUI_Text.text = Text.CN_Text;
                }
                break;

            case GameLanguageManager.SupportedLanguage.English:
                if (tMP_Text != null)
                {
                    tMP_Text.text = Text.EN_Text;
                }
                else if (uGUI_Text != null)
                {
                    uGUI_Text.text = Text.EN_Text;
                }
                break;
            case GameLanguageManager.SupportedLanguage.Japanese:
                if (tMP_Text != null)
                {
                    tMP_Text.text = Text.JP_Text;
                }
                else if (uGUI_Text != null)
                {
                    uGUI_Text.text = Text.JP_Text;
                }
                break;

        }
        // Rebuilds the parent layout immediately so sizes driven by content reflect the new
        // string's length in the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.parent as RectTransform);
    }
}
