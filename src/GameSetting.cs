/// <summary>
/// Settings and results shared between scenes: the menu sets the volume, Road writes the
/// current score and coins.
/// </summary>
public class GameSetting {

	public static float sndVolume=1;
	public static int curScore=0;
	public static int curCoin=0;
}
