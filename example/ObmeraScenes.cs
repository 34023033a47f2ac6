// Obmera's scenes, built in code as Unity's scene files would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Scene;

static class ObmeraScenes
{
	public static readonly (string Name, Action Build)[] All = { ("Menu", Menu) };

	// The four options, the selector beside the chosen one, the help screen waiting below the view.
	static void Menu () {
		Label ("Title", "Obmera", 0, 4);
		GameObject menu = Place ("Menu", 0, 0);
		menu.AddComponent<AudioSource> ();
		MenuLogic logic = menu.AddComponent<MenuLogic> ();
		logic.HelpOption = Label ("Help", "Help", 0, 1);
		logic.Level1Option = Label ("Level 1", "Level 1", 0, 0);
		logic.Level2Option = Label ("Level 2", "Level 2", 0, -1);
		logic.QuitOption = Label ("Quit", "Quit", 0, -2);
		logic.Selector = Place ("Selector", -2, 1).AddComponent<Image> ();
		logic.Selector.sprite = Art ("Selector");
		logic.MenuSound = Sound ("MenuSound", 0.2f);
		logic.SelectSound = Sound ("SelectSound", 0.5f);
		logic.HelpScreen = Picture ("HelpScreen", 0, -15).gameObject.AddComponent<HelpScreenLogic> ();
	}
}
