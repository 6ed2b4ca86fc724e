/*
 * An asset holding one text in Chinese, English and Japanese.
 */
using UnityEngine;

public class MultiLanguageText : ScriptableObject
{
    public string CN_Text;
    public string EN_Text;
    public string JP_Text;
}
