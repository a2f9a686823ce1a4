// The host's part: the scenes that the program's own code loads, registered with the engine stand-in.
// The engine's scene files are not written; each builder lays out the objects and wiring that the
// scripts expect. Scenes whose scripts this project does not hold (the campaign map, the cutscene) load empty.
public static class Scenes
{
	public const string kStart = "Demo_Start";
	public const string kMap = "Map_Hex01";

	public static void RegisterAll()
	{
		UnityEngine.SceneManagerStandIn.Register(kStart, StartScene.Build);
		UnityEngine.SceneManagerStandIn.Register(LevelLoader.kSceneMainMenu, MainMenuScene.Build);
		UnityEngine.SceneManagerStandIn.Register(kMap, MapScene.Build);
	}
}
