using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds every phrase in every language, read from Resources/Localization.txt: a tab-separated
/// header "key" plus the language names, then one line per phrase with its key first.
/// </summary>
public class Localizer : MonoBehaviour
{
    // Same order as the language dropdown; Options stores the index.
    public enum Language
    {
        English,
        Swedish
    }

    private Dictionary<string, string[]> m_phrases = new Dictionary<string, string[]>();
    private Language m_language;

    void Awake()
    {
        TextAsset data = Resources.Load<TextAsset>("Localization");
        string[] lines = data.text.Split('\n');

        // The first line is the header.
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line == string.Empty)
                continue;

            string[] columns = line.Split('\t');
            string[] phrases = new string[columns.Length - 1];
            System.Array.Copy(columns, 1, phrases, 0, phrases.Length);
            m_phrases[columns[0]] = phrases;
        }
    }

    void Start()
    {
        // A restart shows the stored language.
        LocalizeLanguage((Language)Options.Instance.Language);
        SetScenePhrases();
    }

    public void LocalizeLanguage(Language language)
    {
        m_language = language;
    }

    /// <summary>
    /// A key without a phrase comes back as it is.
    /// </summary>
    public string GetSinglePhrase(string key)
    {
        string[] phrases;
        if (m_phrases.TryGetValue(key, out phrases))
            return phrases[(int)m_language];

        return key;
    }

    /// <summary>
    /// Every text, on hidden screens and prefabs too, that shows a phrase of any language gets that
    /// phrase in the current one.
    /// </summary>
    public void SetScenePhrases()
    {
        foreach (Text text in Resources.FindObjectsOfTypeAll<Text>())
        {
            foreach (string[] phrases in m_phrases.Values)
            {
                if (System.Array.IndexOf(phrases, text.text) >= 0)
                {
                    text.text = phrases[(int)m_language];
                    break;
                }
            }
        }
    }
}
