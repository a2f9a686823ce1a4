// The host's part: the start scene (Demo_Start's menu, the store's start, the version label).
using UnityEngine;
using static SceneKit;

/// <summary>
/// Demo_Start is wired under an inactive UI Root, with both panels and the collider-backed resume
/// button, then activated; Host's Demo_Start steps reach it through Send.
/// </summary>
public static class StartScene
{
	public static void Build()
	{
		// IAPStartup gets its own active object outside the root.
		new GameObject("IAPStartup").AddComponent<IAPStartup>();

		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		root.AddComponent<UIRoot>();
		Demo_Start menu = root.AddComponent<Demo_Start>();
		menu.PanelMain = Child(root, "PanelMain").AddComponent<UIPanel>();
		menu.ButtonResume = Child(menu.PanelMain.gameObject, "ButtonResume").AddComponent<UIButton>();
		menu.ButtonResume.gameObject.AddComponent<BoxCollider>();
		menu.PanelPick = Child(root, "PanelPick").AddComponent<UIPanel>();
		Label(root, "LblVersion").gameObject.AddComponent<UIVersion>();
		root.SetActive(true);
	}
}
