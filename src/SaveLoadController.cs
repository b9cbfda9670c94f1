/*
 * Holds the player's saved progress and settings in SavedData and lets subclasses write it to, or
 * read it from, a binary file under Application.persistentDataPath. It also converts that data to
 * and from JSON. Loading creates a default profile, with the basic rocket and base/pump unlocked
 * and chosen, when no file exists or the file has no chosen rocket. Play time counts from Awake,
 * and each local save first adds the time since the last save. Reading the file goes through a
 * binder that accepts only a fixed set of types.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Runtime.Serialization;

[Serializable]
public class SavedData
{
    /// <summary>
    /// Grows by the wall-clock interval between saves in UpdatePlayTime, not by frames.
    /// </summary>
    public TimeSpan totalTimePlayed;
    public int noInternetTimeCode;
    public List<int> theSaveTime;

    public int CurrentVersion;

    public string choosenRocket;
    public string choosenBasePump;

    public int coin;
    public int diamond;
    public int totalWatchAds;
    public List<string> theUnlockedRocket;
    public List<string> theUnlockedBasePump;

    //Achievements
    public int successLaunch;
    public int hitBird;
    public int hitAlien;
    public int killTheBoss;
    public int PickPowerUp;
    public int totalFlyFt;
    public int failToLaunch;
    public int fbShare;
    public int totalFinAch;

    public int successLaunchAchievedLevel;
    public int hitBirdAchievedLevel;
    public int hitAlienAchievedLevel;
    public int killTheBossAchievedLevel;
    public int PickPowerUpAchievedLevel;
    public int totalFlyFtAchievedLevel;
    public int failToLaunchAchievedLevel;
    public int UnlockedRocketAchievedLevel;
    public int fbShareAchievedLevel;
    public int totalFinAchAchievedLevel;

    public int[] totalClaimedReward;

    public int highScore;

    //Setting
    public bool NotVanilla;
    public float SFXVolume;
    public float BMGVolume;
    public bool mute;
}

public class SaveLoadController : MonoBehaviour
{
    public  SavedData theData;

    /// <summary>
    /// Start of the interval not yet counted into totalTimePlayed. It is set in Awake and moved
    /// forward at each save.
    /// </summary>
    private DateTime priLoadedTime;

    private const string saveDataName = "/Data.dat";

    protected virtual void Start()
    {
    }

    protected virtual void Awake()
    {
        priLoadedTime = DateTime.Now;
    }

    protected string TakeJsonFromSaveData()
    {
        return JsonUtility.ToJson(theData);
    }

    protected SavedData TakeSaveDataFromJson(string theJson)
    {
        return JsonUtility.FromJson<SavedData>(theJson);
    }

    /// <summary>
    /// File.Create truncates an existing save, so each call replaces the whole file with the
    /// current data.
    /// </summary>
    protected void SaveLocalData()
    {
        UpdatePlayTime();
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + saveDataName);
        bf.Serialize(file, theData);
        file.Close();
    }

    protected void LoadLocalData()
    {
        if (File.Exists(Application.persistentDataPath + saveDataName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SavedDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + saveDataName, FileMode.Open);
            theData = (SavedData)bf.Deserialize(file);
            file.Close();

            // A loaded save without a chosen rocket is replaced in full, coins and achievement
            // counts included. The new profile matches the one built in the no-file branch below.
            if (theData.choosenRocket == string.Empty || theData.choosenRocket == null)
            {
                theData = new SavedData();
                theData.totalTimePlayed = new TimeSpan(0, 0, 0, 0, 0);

                theData.theUnlockedRocket = new List<string>();
                theData.theUnlockedBasePump = new List<string>();

                theData.theUnlockedRocket.Add(ResourcesToPrefabManager.basicRocketCode);
                theData.theUnlockedBasePump.Add(ResourcesToPrefabManager.basicBasePumpCode);

                theData.choosenRocket = ResourcesToPrefabManager.basicRocketCode;
                theData.choosenBasePump = ResourcesToPrefabManager.basicBasePumpCode;
            }
        }
        else
        {
            theData = new SavedData();
            theData.totalTimePlayed = new TimeSpan(0, 0, 0, 0, 0);

            theData.theUnlockedRocket = new List<string>();
            theData.theUnlockedBasePump = new List<string>();

            theData.theUnlockedRocket.Add(ResourcesToPrefabManager.basicRocketCode);
            theData.theUnlockedBasePump.Add(ResourcesToPrefabManager.basicBasePumpCode);

            theData.choosenRocket = ResourcesToPrefabManager.basicRocketCode;
            theData.choosenBasePump = ResourcesToPrefabManager.basicBasePumpCode;
        }
    }

    protected void UpdatePlayTime()
    {
        // Example: a save 330 seconds after Awake adds 5 minutes 30 seconds, and the next save
        // counts only the time after that save.
        TimeSpan additionalTime = DateTime.Now.Subtract(priLoadedTime);

        priLoadedTime = DateTime.Now;

        theData.totalTimePlayed = theData.totalTimePlayed.Add(additionalTime);
    }

    //Only lets the types of the save file be read back from disk
    private sealed class SavedDataBinder : SerializationBinder
    {
        private static readonly HashSet<Type> allowedTypes = new HashSet<Type>
        {
            typeof(SavedData),
            typeof(TimeSpan),
            typeof(List<int>),
            typeof(List<string>),
            typeof(int[]),
            typeof(string[])
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve. Both an unknown type and a
            // type outside the list therefore end deserialisation with an exception.
            Type theType = Type.GetType(typeName + ", " + assemblyName);
            if (theType == null || !allowedTypes.Contains(theType))
            {
                throw new SerializationException("Unexpected type in save data: " + typeName);
            }
            return theType;
        }
    }
}
