using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in the player's language, read from Resources/Language/(language).txt, one
/// "key=value" a line. A language without a file reads English.
/// </summary>
public class GameLanguage {
    static GameLanguage _gameTexts;
    string _language;
    Dictionary<string, string> _texts = new Dictionary<string, string>();
    public static GameLanguage gameTexts {
        get {
            string language = Func._instance.Language;
            if (_gameTexts == null || _gameTexts._language != language) {
                _gameTexts = new GameLanguage(language);
            }
            return _gameTexts;
        }
    }
    GameLanguage(string language) {
        _language = language;
        TextAsset file = Resources.Load<TextAsset>("Language/" + language);
        if (file == null) {
            file = Resources.Load<TextAsset>("Language/English");
        }
        foreach (string line in file.text.Split('\n')) {
            int i = line.IndexOf('=');
            if (i > 0) {
                _texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }
    }
    public string getText(string key) {
        return _texts[key];
    }
}
