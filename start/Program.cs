// The start: plays the engine's part for the game's opening. It creates Main (the game data and the
// saved progress), lays out the loading screen, goes to the garage through it, and prints what
// happened and the player's progress.
using System;
using System.Linq;
using GameDataEditor;
using Stubs;
using UnityEngine;

static class Program
{
	static void Main()
	{
		global::Main main = global::Main.Sington();
		// The "Loading" scene holds a Loading with its truck icon, as the scene file would.
		Engine.RegisterScene("Loading", () =>
		{
			GameObject screen = new GameObject("Loading");
			GameObject truck = new GameObject("Truck");
			truck.transform.SetParent(screen.transform, false);
			Loading loading = screen.AddComponent<Loading>();
			loading.carTrasnform = truck.AddComponent<RectTransform>();
			loading.carStartPosition = new Vector3(-400, 0, 0);
			loading.carEndPosition = new Vector3(400, 0, 0);
			loading.tips = new GameObject[0];
		});
		global::Loading.LoadScene("Garage", "Loading");
		for (int i = 0; i < 60 * 30 && Application.loadedLevelName != "Garage"; i++)
			Engine.Frame();

		GDEUserDataData user = main.GetUserData();
		var unlocked = main.GetKeysBySchema("Level").Where(k => main.TryGetCustom<GDELevelData>(k).isunlcok);
		Console.WriteLine("Scenes loaded: " + string.Join(", ", Engine.LoadedScenes));
		Console.WriteLine("Coins: " + user.money);
		Console.WriteLine("Truck: " + user.nowcar);
		Console.WriteLine("Unlocked levels: " + string.Join(", ", unlocked));
	}
}
