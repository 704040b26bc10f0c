// A better medal has a lower value: RFR_LevelSummary keeps a new medal only if it is less.
public enum Medal
{
    gold,
    silver,
    bronze,
    none,
    locked
}
