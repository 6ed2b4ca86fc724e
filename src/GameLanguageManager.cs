/// <summary>
/// The language the texts, tips and page labels are shown in.
/// </summary>
public class GameLanguageManager
{
    public enum SupportedLanguage { Chinese, English, Japanese }

    public SupportedLanguage CurrentLanguage { get; set; }
}
