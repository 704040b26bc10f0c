// The screen the front end opens on.
public enum FrontEndMode
{
    normal,
    levelSelect,
    turboLevelSelect
}
