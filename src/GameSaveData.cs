/*
 * Holds the saved game and writes it field by field through ISerializable. The deserializing
 * constructor reads each field in its own try block, so a save without a given key falls back to
 * that field's default instead of failing the whole load. Weightloss and
 * NumberOfWeightGainedLevels summarise the per-level records.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class GameSaveData : ISerializable 
{
	public const float bertsStartingWeight = 320f;
	public const float bertsMaxWeight = 375f;
	public const float bertsMinWeight = 50f;

	public float bertsWeight = 319;
	
    /// <summary>
    /// Thirty-six per-level records. The default constructor fills every slot, so none starts null.
    /// </summary>
    public LevelData[] levelDatas = new LevelData[36];

    public bool isMusicMute = false;
    public bool isSoundFXMute = false;
	public bool isEasyModeOn = false;

    public bool isThinEndingUnlocked = false;
    public bool isFatEndingUnlocked = false;

    public GraphicsSettings graphicSettings = GraphicsSettings.low;
	
    public GameSaveData()
    {
        for (int i = 0; i < levelDatas.Length; i++)
        {
            levelDatas[i] = new LevelData();
        }
    }

    public GameSaveData(SerializationInfo info, StreamingContext ctxt)
    {
        try
        {
            // GetValue throws SerializationException when the key is absent, and that is the only
            // exception these catch blocks handle.
            bertsWeight = (float)info.GetValue("bertsWeight", typeof(float));
        }
        catch (SerializationException)
        {
            // The same value the field is given in its declaration.
            bertsWeight = 319;
        }

        try
        {
            graphicSettings = (GraphicsSettings)info.GetValue("graphicSettings", typeof(GraphicsSettings));
        }
        catch (SerializationException)
        {
            graphicSettings = GraphicsSettings.low;
        }

        try
        {
            isMusicMute = (bool)info.GetValue("isMusicMute", typeof(bool));
        }
        catch (SerializationException)
        {
            isMusicMute = false;
        }

        try
        {
            isSoundFXMute = (bool)info.GetValue("isSoundFXMute", typeof(bool));
        }
        catch (SerializationException)
        {
            isSoundFXMute = false;
        }

        try
        {
            isEasyModeOn = (bool)info.GetValue("isEasyModeOn", typeof(bool));
        }
        catch (SerializationException)
        {
            isEasyModeOn = false;
        }

        try
        {
            isThinEndingUnlocked = (bool)info.GetValue("isThinEndingUnlocked", typeof(bool));
        }
        catch (SerializationException)
        {
            isThinEndingUnlocked = false;
        }

        try
        {
            isFatEndingUnlocked = (bool)info.GetValue("isFatEndingUnlocked", typeof(bool));
        }
        catch (SerializationException)
        {
            isFatEndingUnlocked = false;
        }
		
        try
        {
            // A loaded array keeps the length it was saved with. Only a missing key produces a
            // fresh 36-slot array.
            levelDatas = (LevelData[])info.GetValue("levelDatas", typeof(LevelData[]));
        }
        catch (SerializationException)
        {
            levelDatas = new LevelData[36];
            for (int i = 0; i < levelDatas.Length; i++)
            {
                levelDatas[i] = new LevelData();
            }
            Debug.Log("level data failed to load.  Default values created.");
        }
    }

    public float Weightloss
    {
        get
        {
            float weightLoss = 0;
            // Sums every level's weightloss. For example, records of 2.5 and -1 with the rest at 0
            // give 1.5.
            for (int i = 0; i < levelDatas.Length; i++)
            {
                weightLoss += levelDatas[i].weightloss;
            }
            return weightLoss;
        }
    }

    public int NumberOfWeightGainedLevels
    {
        get
        {
            int gainedLevels = 0;
            for (int i = 0; i < levelDatas.Length; i++)
            {
                // Counts the records that are flagged as having gained weight.
                if (levelDatas[i].hasGainedWeight)
                {
                    gainedLevels++;
                }
            }

            return gainedLevels;
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext ctxt) 
    {
        // These key strings must match the ones read in the deserializing constructor. If one is
        // renamed, that field loads as its default.
        info.AddValue("bertsWeight", bertsWeight);
		info.AddValue("graphicSettings", graphicSettings);
        info.AddValue("levelDatas", levelDatas);
        info.AddValue("isMusicMute", isMusicMute);
        info.AddValue("isSoundFXMute", isSoundFXMute);
		info.AddValue("isEasyModeOn", isEasyModeOn);
        info.AddValue("isThinEndingUnlocked", isThinEndingUnlocked);
        info.AddValue("isFatEndingUnlocked", isFatEndingUnlocked);
    }
}
