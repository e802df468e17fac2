/*
 * Maps the loaded scene name to progress keys read and written through Shop. There are fifteen
 * levels in three regions, Sand, Forest and City. Each level has three star keys and, except the
 * last City level, an unlock key for the level that follows. saveData writes the keys earned on
 * the current level, and GetLockStatusNextLevel reads the key for the next one. Both use the same
 * key names, so a rename must be made in both switches.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatusLevel : MonoBehaviour {

	private static Dictionary <string, int> alllevelsSE;
	private static Dictionary <string, int> alllevelsSR;

	/// <summary>
	/// The last level of a region checks the first level of the next region, e.g. Sand_location_5
	/// reads level1Forest.
	/// </summary>
	public static bool GetLockStatusNextLevel()
	{

		int lockStatus = 0;
		// Scene names must match exactly, case included, because a C# string switch compares with
		// ordinal equality.
		switch (Application.loadedLevelName) {
		case "Sand_location_1":
			// Each case reads the key for the level after the current one, so Sand_location_1
			// reads level2Desert, the same key saveData sets for that scene.
			lockStatus = Shop.Get("level2Desert");
			break;
		case "Sand_location_2":
			lockStatus = Shop.Get("level3Desert");
			break;
		case "Sand_location_3":
			lockStatus = Shop.Get("level4Desert");
			break;
		case "Sand_location_4":
			lockStatus = Shop.Get("level5Desert");
			break;
		case "Sand_location_5":
			lockStatus = Shop.Get("level1Forest");
			break;

		case "Forest_location_1":
			lockStatus = Shop.Get("level2Forest");
			break;
		case "Forest_location_2":
			lockStatus = Shop.Get("level3Forest");
			break;
		case "Forest_location_3":
			lockStatus = Shop.Get("level4Forest");
			break;
		case "Forest_location_4":
			lockStatus = Shop.Get("level5Forest");
			break;
		case "Forest_location_5":
			lockStatus = Shop.Get("level1City");
			break;

		case "City_location_1":
			lockStatus = Shop.Get("level2City");
			break;
		case "City_location_2":
			lockStatus = Shop.Get("level3City");
			break;
		case "City_location_3":
			lockStatus = Shop.Get("level4City");
			break;
		case "City_location_4":
			lockStatus = Shop.Get("level5City");
			break;
		case "City_location_5":
			// City_location_5 has no next level, so the value is fixed at 1 instead of read from
			// Shop.
			lockStatus = 1;
			break;
		}
			
		// Returns true only when the value is 0, so a scene name not listed, which leaves 0,
		// returns true, and City_location_5 always returns false.
		return lockStatus == 0 ? true : false;
	}

	/// <summary>
	/// Records the stars earned on the current level and unlocks the next one. Star keys are
	/// cumulative: starsCount 2 on Sand_location_1 sets level1DesertStar1, level1DesertStar2 and
	/// level2Desert. A starsCount outside 1 to 3, including 0, sets nothing, not even the unlock
	/// key, and so does a scene name not listed.
	/// </summary>
	public static void saveData (int starsCount)
	{
		switch (Application.loadedLevelName) {
		// Each tier sets all star keys up to its own, so the keys set for a tier never depend on
		// earlier runs.
		case "Sand_location_1":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level1DesertStar1");
				Shop.Set ("level2Desert");
				break;
			case 2:
				Shop.Set ("level1DesertStar1");
				Shop.Set ("level1DesertStar2");
				Shop.Set ("level2Desert");
				break;
			case 3:
				Shop.Set ("level1DesertStar1");
				Shop.Set ("level1DesertStar2");
				Shop.Set ("level1DesertStar3");
				Shop.Set ("level2Desert");
				break;
			}
			break;

		case "Sand_location_2":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level2DesertStar1");
				Shop.Set ("level3Desert");
				break;
			case 2:
				Shop.Set ("level2DesertStar1");
				Shop.Set ("level2DesertStar2");
				Shop.Set ("level3Desert");
				break;
			case 3:
				Shop.Set ("level2DesertStar1");
				Shop.Set ("level2DesertStar2");
				Shop.Set ("level2DesertStar3");
				Shop.Set ("level3Desert");
				break;
			}
			break;

		case "Sand_location_3":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level3DesertStar1");
				Shop.Set ("level4Desert");
				break;
			case 2:
				Shop.Set ("level3DesertStar1");
				Shop.Set ("level3DesertStar2");
				Shop.Set ("level4Desert");
				break;
			case 3:
				Shop.Set ("level3DesertStar1");
				Shop.Set ("level3DesertStar2");
				Shop.Set ("level3DesertStar3");
				Shop.Set ("level4Desert");
				break;
			}
			break;

		case "Sand_location_4":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level4DesertStar1");
				Shop.Set ("level5Desert");
				break;
			case 2:
				Shop.Set ("level4DesertStar1");
				Shop.Set ("level4DesertStar2");
				Shop.Set ("level5Desert");
				break;
			case 3:
				Shop.Set ("level4DesertStar1");
				Shop.Set ("level4DesertStar2");
				Shop.Set ("level4DesertStar3");
				Shop.Set ("level5Desert");
				break;
			}
			break;

		// Finishing the region's last level also sets the region key forest along with
		// level1Forest.
		case "Sand_location_5":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level5DesertStar1");
				Shop.Set ("level1Forest");
				Shop.Set ("forest");
				break;
			case 2:
				Shop.Set ("level5DesertStar1");
				Shop.Set ("level5DesertStar2");
				Shop.Set ("level1Forest");
				Shop.Set ("forest");
				break;
			case 3:
				Shop.Set ("level5DesertStar1");
				Shop.Set ("level5DesertStar2");
				Shop.Set ("level5DesertStar3");
				Shop.Set ("level1Forest");
				Shop.Set ("forest");
				break;
			}
			break;
		// Forest levels repeat the Sand pattern with Forest in every key name.
		case "Forest_location_1":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level1ForestStar1");
				Shop.Set ("level2Forest");
				break;
			case 2:
				Shop.Set ("level1ForestStar1");
				Shop.Set ("level1ForestStar2");
				Shop.Set ("level2Forest");
				break;
			case 3:
				Shop.Set ("level1ForestStar1");
				Shop.Set ("level1ForestStar2");
				Shop.Set ("level1ForestStar3");
				Shop.Set ("level2Forest");
				break;
			}
			break;

		case "Forest_location_2":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level2ForestStar1");
				Shop.Set ("level3Forest");
				break;
			case 2:
				Shop.Set ("level2ForestStar1");
				Shop.Set ("level2ForestStar2");
				Shop.Set ("level3Forest");
				break;
			case 3:
				Shop.Set ("level2ForestStar1");
				Shop.Set ("level2ForestStar2");
				Shop.Set ("level2ForestStar3");
				Shop.Set ("level3Forest");
				break;
			}
			break;

		case "Forest_location_3":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level3ForestStar1");
				Shop.Set ("level4Forest");
				break;
			case 2:
				Shop.Set ("level3ForestStar1");
				Shop.Set ("level3ForestStar2");
				Shop.Set ("level4Forest");
				break;
			case 3:
				Shop.Set ("level3ForestStar1");
				Shop.Set ("level3ForestStar2");
				Shop.Set ("level3ForestStar3");
				Shop.Set ("level4Forest");
				break;
			}
			break;

		case "Forest_location_4":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level4ForestStar1");
				Shop.Set ("level5Forest");
				break;
			case 2:
				Shop.Set ("level4ForestStar1");
				Shop.Set ("level4ForestStar2");
				Shop.Set ("level5Forest");
				break;
			case 3:
				Shop.Set ("level4ForestStar1");
				Shop.Set ("level4ForestStar2");
				Shop.Set ("level4ForestStar3");
				Shop.Set ("level5Forest");
				break;
			}
			break;

		// As with Sand_location_5, the region key city is set with level1City.
		case "Forest_location_5":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level5ForestStar1");
				Shop.Set ("level1City");
				Shop.Set ("city");
				break;
			case 2:
				Shop.Set ("level5ForestStar1");
				Shop.Set ("level5ForestStar2");
				Shop.Set ("level1City");
				Shop.Set ("city");
				break;
			case 3:
				Shop.Set ("level5ForestStar1");
				Shop.Set ("level5ForestStar2");
				Shop.Set ("level5ForestStar3");
				Shop.Set ("level1City");
				Shop.Set ("city");
				break;
			}
			break;

		// City levels follow the same pattern; each case unlocks the next City level key.
		case "City_location_1":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level1CityStar1");
				Shop.Set ("level2City");
				break;
			case 2:
				Shop.Set ("level1CityStar1");
				Shop.Set ("level1CityStar2");
				Shop.Set ("level2City");
				break;
			case 3:
				Shop.Set ("level1CityStar1");
				Shop.Set ("level1CityStar2");
				Shop.Set ("level1CityStar3");
				Shop.Set ("level2City");
				break;
			}
			break;

		case "City_location_2":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level2CityStar1");
				Shop.Set ("level3City");
				break;
			case 2:
				Shop.Set ("level2CityStar1");
				Shop.Set ("level2CityStar2");
				Shop.Set ("level3City");
				break;
			case 3:
				Shop.Set ("level2CityStar1");
				Shop.Set ("level2CityStar2");
				Shop.Set ("level2CityStar3");
				Shop.Set ("level3City");
				break;
			}
			break;

		case "City_location_3":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level3CityStar1");
				Shop.Set ("level4City");
				break;
			case 2:
				Shop.Set ("level3CityStar1");
				Shop.Set ("level3CityStar2");
				Shop.Set ("level4City");
				break;
			case 3:
				Shop.Set ("level3CityStar1");
				Shop.Set ("level3CityStar2");
				Shop.Set ("level3CityStar3");
				Shop.Set ("level4City");
				break;
			}
			break;

		// This is the last City case that sets an unlock key, level5City.
		case "City_location_4":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level4CityStar1");
				Shop.Set ("level5City");
				break;
			case 2:
				Shop.Set ("level4CityStar1");
				Shop.Set ("level4CityStar2");
				Shop.Set ("level5City");
				break;
			case 3:
				Shop.Set ("level4CityStar1");
				Shop.Set ("level4CityStar2");
				Shop.Set ("level4CityStar3");
				Shop.Set ("level5City");
				break;
			}
			break;

		// Final level: only star keys are set, since there is no next level to unlock.
		case "City_location_5":
			switch (starsCount) 
			{
			case 1:
				Shop.Set ("level5CityStar1");
				break;
			case 2:
				Shop.Set ("level5CityStar1");
				Shop.Set ("level5CityStar2");
				break;
			case 3:
				Shop.Set ("level5CityStar1");
				Shop.Set ("level5CityStar2");
				Shop.Set ("level5CityStar3");
				break;
			}
			break;
				
		}
	}

}
