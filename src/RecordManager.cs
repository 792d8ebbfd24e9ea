/*
 * Singleton MonoBehaviour that saves objects as JSON files under Application.persistentDataPath,
 * one file per SaveType, and loads them back. Awake keeps the first instance, destroys later
 * duplicates, and fills the filename and type maps that Save and Load look up, so it must run
 * before either is called. Unknown types are ignored on save and give null on load.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class RecordManager : MonoBehaviour
{
    public static RecordManager instance;
    public Dictionary<SaveType, string> SaveType2Filename;
    private Dictionary<SaveType, Type> SaveType2Type;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            Destroy(gameObject);
            return;
        }

        this.SaveType2Filename = new Dictionary<SaveType, string>();
        // Filenames begin with a slash because they are appended directly to persistentDataPath.
        this.SaveType2Filename[SaveType.playerInfo] = "/PlayerInfo.dat";
        this.SaveType2Filename[SaveType.playerData] = "/PlayerData.dat";

        this.SaveType2Type = new Dictionary<SaveType, Type>();
        this.SaveType2Type[SaveType.playerInfo] = typeof(PlayerInfo);
        this.SaveType2Type[SaveType.playerData] = typeof(PlayerData);
    }

    public void Save(SaveType saveType, System.Object data)
    {
        //ignore undefined type
        if(!this.SaveType2Filename.ContainsKey(saveType))
        {
            return;
        }
        string filename = this.SaveType2Filename[saveType];
        string json = JsonUtility.ToJson(data);
        // Overwrites any earlier file for the same SaveType.
        File.WriteAllText(Application.persistentDataPath + filename, json);
        Debug.Log(Application.persistentDataPath);
    }

    public System.Object Load(SaveType saveType)
    {
        //ignore undefined type
        if(!this.SaveType2Filename.ContainsKey(saveType) || !this.SaveType2Type.ContainsKey(saveType))
        {
            return null;
        }
        string filename = this.SaveType2Filename[saveType];
        if (File.Exists(Application.persistentDataPath + filename))
        {
            string json = File.ReadAllText(Application.persistentDataPath + filename);
            try
            {
                // Malformed JSON makes FromJson throw ArgumentException, which is mapped to null
                // like a missing file, so callers must check for null.
                return JsonUtility.FromJson(json, this.SaveType2Type[saveType]);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        return null;
    }
}
