/*
 * Chooses the next scene from the current one: "gg" leads to "restartLvl", which reloads itself
 * unless the menu status is "OneMenu".
 */
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	public static string nex_Level;
		
	private void LoadLevel()
	{
		if (Application.loadedLevelName == "gg") {
			Application.LoadLevel("restartLvl");
		} else if (Application.loadedLevelName == "restartLvl") {
			if(Menu.menu_status != "OneMenu") {
				// The run is marked alive before the reload.
				moveblock.dead = false;
				Application.LoadLevel ("restartLvl");
			} else {
				Application.LoadLevel ("gg");
			}
		}
	}
}
