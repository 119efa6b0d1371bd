/// <summary>
/// The sun's light: how far the time of day shifts the sky light.
/// </summary>
public class SunLightController
{
	public static int CurrentLightLevelOffset;
}
