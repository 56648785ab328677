// Small replacement for the Localizatron plug-in: SetLanguage reads the game's own file
// Localization/<language>.txt (one "English text=translation" a line); Translate gives the
// translation, or the key where the file has none.
using System;
using System.Collections.Generic;
using System.IO;

public class Localizatron
{
    static Localizatron instance;
    readonly Dictionary<string, string> table = new Dictionary<string, string>();

    public static Localizatron Instance
    {
        get { return instance ?? (instance = new Localizatron()); }
    }

    public void SetLanguage(string language)
    {
        table.Clear();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization", language + ".txt")))
        {
            int split = line.IndexOf('=');
            if (split > 0)
                table[line.Substring(0, split)] = line.Substring(split + 1);
        }
    }

    public string Translate(string key)
    {
        return table.TryGetValue(key, out string value) ? value : key;
    }
}
