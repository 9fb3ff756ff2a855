using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The player's selections and progress. ins is one instance for the whole run, read at first use
/// from the file that SerializeObject writes, or a new player's state when there is none.
/// </summary>
[System.Serializable]
public class Utilz
{
    static Utilz instance;

    public int Map_No, Train_No, Jun_CurrLvl, Snow_CurrLvl, Desert_CurrLvl;
    public int TotalJungle_Lvl_Unlocked, Total_Snow_Lvl_Unlocked, Total_Desert_Lvl_Unlocked;
    public bool isCurrLevelCleared, isFromComp, isSnowLocked = true, isDesertLocked = true;

    /// <summary>
    /// The current level of the current map (Map_No 2 snow, 3 desert, else jungle).
    /// </summary>
    public int CurrLvl
    {
        get { return Map_No == 2 ? Snow_CurrLvl : Map_No == 3 ? Desert_CurrLvl : Jun_CurrLvl; }
    }

    static XmlSerializer serializer = new XmlSerializer(typeof(Utilz));

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "Utilz.xml"); }
    }

    public static Utilz ins
    {
        get
        {
            if (instance == null)
            {
                if (File.Exists(FilePath))
                {
                    using (FileStream stream = File.OpenRead(FilePath))
                        instance = (Utilz)serializer.Deserialize(stream);
                }
                else
                    instance = new Utilz();
            }
            return instance;
        }
        set { instance = value; }
    }

    public static void SerializeObject(Utilz data)
    {
        using (FileStream stream = File.Create(FilePath))
            serializer.Serialize(stream, data);
    }
}
