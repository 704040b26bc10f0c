using System;

[Serializable]
public class LevelData
{
    public Medal medal = Medal.locked;
    public float escapedBy;
    public float weightloss;
    public bool isCompletedInTurboMode;

    // A positive weightloss is weight gained.
    public bool hasGainedWeight
    {
        get { return weightloss > 0; }
    }
}
