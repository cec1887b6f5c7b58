/*
 * Builds a path to data.bin under Application.persistentDataPath. Saving does nothing, and loading
 * only reads that file's text into a local.
 */
using ME;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class DataModel
{

    public static readonly string dataPath = Path.Combine(Application.persistentDataPath, "data.bin");

    public static void SaveData()
    {
    }

    public static void LoadData()
    {
        if (File.Exists(dataPath))
        {
            string str = File.ReadAllText(dataPath);
        }
    }

}
