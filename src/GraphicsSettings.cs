/// <summary>
/// IOSPostEffects enables post effects above low, as at mid.
/// </summary>
public enum GraphicsSettings
{
    low,
    mid
}
