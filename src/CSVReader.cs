/*
 * Loads a Resources text asset by name and appends each line, split on every comma, as one string
 * array to the static csvDatas list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public static class CSVReader
{

    /// <summary>
    /// Nothing here clears it, so repeated CsvRead calls keep the rows from earlier calls.
    /// </summary>
    public static List<string[]> csvDatas = new List<string[]>();


    public static void CsvRead(string musicName)
    {
        TextAsset csvFile = Resources.Load(musicName) as TextAsset; // CSVファイル読み込み
        StringReader reader = new StringReader(csvFile.text);       // StringReaderにCSVファイルを格納

        // ReadLineで1行読み込んで、nullまでループ
        while (reader.Peek() > -1)
        {
            string line = reader.ReadLine();        // 1行をstringとして読み込む
            csvDatas.Add(line.Split(','));          // csvDatas[行][列]を作成(list配列)
        }
    }

}
