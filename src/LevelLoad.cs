/*
 * Loads a game scene chosen by the name of the clicked object: OnClick switches on that name and
 * calls Application.LoadLevel with the matching scene. Names follow the pattern
 * Level<group><number>But, where group 1, 2 and 3 map to the Sand, Forest and City scenes and
 * number 1 to 5 picks the scene index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelLoad : MonoBehaviour {
 
    static Dictionary<string, int> dic;
 


    void Start() {

    }
 
    void Update ()
    {

    }

    void OnClick()
    {
        // name is this GameObject's name, so one copy of the component on each button picks that
        // button's scene; for example Level23But leads to Forest_location_3. Any name outside the
        // fifteen cases loads nothing.
        switch (name)
        {
            #region
            case "Level11But":
                // Loading by name only works for scenes added to the build settings.
                Application.LoadLevel("Sand_location_1");
                break;
            case "Level12But":
                Application.LoadLevel("Sand_location_2");
                break;
            case "Level13But":
                Application.LoadLevel("Sand_location_3");
                break;
            case "Level14But":
                Application.LoadLevel("Sand_location_4");
                break;
            case "Level15But":
                Application.LoadLevel("Sand_location_5");
             break;
            #endregion 
            #region
            case "Level21But":
                Application.LoadLevel("Forest_location_1");
                break;
            case "Level22But":
                Application.LoadLevel("Forest_location_2");
                break;
            case "Level23But":
                Application.LoadLevel("Forest_location_3");
                break;
            case "Level24But":
                Application.LoadLevel("Forest_location_4");
                break;
            case "Level25But":
                Application.LoadLevel("Forest_location_5");
                break;
            #endregion  
            #region 
            case "Level31But":
                Application.LoadLevel("City_location_1");
                break;
            case "Level32But":
                Application.LoadLevel("City_location_2");
                break;
            case "Level33But":
                Application.LoadLevel("City_location_3");
                break;
            case "Level34But":
                Application.LoadLevel("City_location_4");
                break;
            case "Level35But":
                Application.LoadLevel("City_location_5");
                break;
            #endregion 
        }
    }
}
