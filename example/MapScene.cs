// The host's part: the map scene that every mission names: the game controller with its input and
// board, two players, the HUD, and a small board of hexes with a unit for each side.
using UnityEngine;
using static SceneKit;

public static class MapScene
{
	private const int kBoardSize = 3;

	public static void Build()
	{
		// Built inactive so the players are wired before GameController wakes, as a scene file loads.
		GameObject game = new GameObject("GameController");
		game.tag = "GameController";
		game.SetActive(false);
		game.AddComponent<InteractionManager>();
		game.AddComponent<HexBoard>();
		GameController controller = game.AddComponent<GameController>();
		SetPrivate(controller, "players", new PlayerController[]
		{
			new GameObject("Player0").AddComponent<PlayerController>(),
			new GameObject("Player1").AddComponent<PlayerController>()
		});

		HudScene.Build();
		game.SetActive(true);

		for (int x = 0; x < kBoardSize; x++)
		{
			for (int y = 0; y < kBoardSize; y++)
			{
				GameObject hex = new GameObject("Hex_" + x + "_" + y);
				hex.tag = HexData.kTag;
				hex.transform.position = new Vector3(x, 0f, y);
				hex.AddComponent<HexController>();
				hex.AddComponent<BoxCollider>();
				hex.AddComponent<Interactable>();
			}
		}

		AddUnit("Unit_0", UnitType.Uthuk_Berserkers, "Hex_0_1");
		AddUnit("Unit_1", UnitType.Daqan_Spearmen, "Hex_2_1");
	}

	private static void AddUnit(string name, UnitType type, string hexName)
	{
		GameObject unit = new GameObject(name);
		unit.tag = UnitController.kTag;
		UnitController controller = unit.AddComponent<UnitController>();
		controller.UnitData.UnitID = type;
		unit.AddComponent<BoxCollider>();
		unit.AddComponent<Interactable>();
		controller.CurrentHex = GameObject.Find(hexName).GetComponent<HexController>();
	}
}
