public class Constants
{
	/// <summary>
	/// The scene Loading goes on to; at start-up, the main menu.
	/// </summary>
	public static string targetSence = "Main";

	//道具图标, 道具id 1..10
	public static string[] popNames = { "医疗包", "超级弹夹", "磁铁", "时间装置", "超级速度", "超级炮塔", "强化子弹", "护罩", "地雷", "替身标靶" };

	//素材存档键, 与 GameData.stuffNames 同序
	public static string[] MATERIALS = { "material_1", "material_4", "material_2", "material_5", "material_3" };
}
