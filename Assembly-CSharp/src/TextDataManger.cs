using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared instance per type, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

/// <summary>
/// 本地化文本表: Resources/TextData.txt, one line per id, tab separated: id, 中文, English.
/// </summary>
public class TextDataManger : Singleton<TextDataManger>
{
    private readonly Dictionary<int, string[]> textDic = new Dictionary<int, string[]>();

    public void InitData()
    {
        textDic.Clear();
        string[] lines = Resources.Load<TextAsset>("TextData").text.Split('\n');
        // The first line is the header.
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].TrimEnd('\r').Split('\t');
            if (cells.Length >= 3)
            {
                textDic[int.Parse(cells[0])] = new[] { cells[1], cells[2] };
            }
        }
    }

    /// <summary>
    /// The text of id in DF.language (0 中文, 1 English); an id not in the table gives "".
    /// </summary>
    public string LocalLanguageDesc(int id)
    {
        if (textDic.TryGetValue(id, out string[] texts))
        {
            return texts[DF.language == 0 ? 0 : 1];
        }
        return string.Empty;
    }
}
