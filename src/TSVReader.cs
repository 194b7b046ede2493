/*
 * The character-name table: one line per character ID (line ID-1), tab-separated columns
 * (0 = English, 1 = Japanese). It is read from Resources the first time tsvDatas is used.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class TSVReader
{
    private const string FileName = "CharacterName";

    public static List<string[]> tsvDatas = TsvRead(FileName);

    private static List<string[]> TsvRead(string fileName)
    {
        List<string[]> datas = new List<string[]>();
        TextAsset tsvFile = Resources.Load(fileName) as TextAsset;
        if (tsvFile == null)
        {
            Debug.LogError("TSVReader: " + fileName + " not found");
            return datas;
        }
        StringReader reader = new StringReader(tsvFile.text);
        while (reader.Peek() > -1)
        {
            string line = reader.ReadLine();
            datas.Add(line.Split('\t'));
        }
        return datas;
    }
}
