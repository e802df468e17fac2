/*
 * Sets up a grid of level buttons once, when the object starts. It picks the UIGrid cell width
 * from the camera's aspect ratio. Then, for the region chosen by location, it reads unlock and
 * star flags through Shop.Get and shows each of five buttons either enabled with its earned stars
 * or faded, unclickable and starless.
 */
using UnityEngine;

public class GridValue : MonoBehaviour
{
    public Camera camera;

    public int location;

    private void Start()
    {
        // Aspect is width over height, so a 16:9 screen (about 1.78) gets 230. Ratios above 1.8,
        // and ratios between 1.4 and 1.65 other than exactly 1.6, match none of the checks and
        // keep the width already set on the UIGrid.
        if (camera.aspect <= 1.8f && camera.aspect >= 1.65f)
        {
            GetComponent<UIGrid>().cellWidth = 230;
        }
        if (camera.aspect == 1.6f)
        {
            GetComponent<UIGrid>().cellWidth = 210;
        }
        if (camera.aspect <= 1.4f)
        {
            GetComponent<UIGrid>().cellWidth = 168;
        }

        // Values 1, 2 and 3 select the Desert, Forest and City keys and the matching digit in the
        // button names; any other value leaves the buttons as they are in the scene.
        switch (location)
        {
            case 1:
                // Levels run from 1 to 5. Child names join the region digit and the level number,
                // so location 1 with i = 3 looks for Level13But, whose stars are Level3Star1 to
                // Level3Star3. Each of these children must exist, or Find returns null and the
                // next call throws.
                for (int i = 1; i < 6; i++)
                {
                    // Only a stored value of exactly 1 counts as unlocked; anything else is
                    // treated as locked.
                    if (Shop.Get("level" + i + "Desert") == 1)
                    {
                        Transform but = transform.Find("Level1" + i + "But");
                        but.GetComponent<BoxCollider>().enabled = true;
                        but.GetComponent<UI2DSprite>().color = new Color32(255, 255, 255, 255);
                        for (int star = 1; star < 4; star++)
                        {
                            if (Shop.Get("level" + i + "DesertStar" + star) == 1)
                            {
                                // Scale (1,1,1) shows an earned star, and (0,0,1) hides it while
                                // leaving the object active.
                                but.FindChild("Level" + i + "Star" + star).localScale = new Vector3(1, 1, 1);
                            }
                            else
                            {
                                but.FindChild("Level" + i + "Star" + star).localScale = new Vector3(0, 0, 1);
                            }
                        }
                    }
                    else
                    {
                        Transform but = transform.Find("Level1" + i + "But");
                        // Locked buttons are drawn at alpha 120 of 255 and lose their collider, so
                        // they cannot be clicked; their stars are hidden whatever the star keys
                        // hold.
                        but.GetComponent<UI2DSprite>().color = new Color32(255, 255, 255, 120);
                        but.GetComponent<BoxCollider>().enabled = false;
                        for (int star = 1; star < 4; star++)
                        {
                            but.FindChild("Level" + i + "Star" + star).localScale = new Vector3(0, 0, 1);
                        }
                    }
                }
                break;
            case 2:
                // Same steps as the Desert case with Forest keys and Level2 names, so i = 4 reads
                // level4Forest and finds Level24But.
                for (int i = 1; i < 6; i++)
                {
                    if (Shop.Get("level" + i + "Forest") == 1)
                    {
                        Transform but = transform.Find("Level2" + i + "But");
                        but.GetComponent<BoxCollider>().enabled = true;
                        but.GetComponent<UI2DSprite>().color = new Color32(255, 255, 255, 255);
                        for (int star = 1; star < 4; star++)
                        {
                            if (Shop.Get("level" + i + "ForestStar" + star) == 1)
                            {
                                but.transform.Find("Level" + i + "Star" + star).transform.localScale = new Vector3(1, 1, 1);
                            }
                            else
                            {
                                but.transform.Find("Level" + i + "Star" + star).transform.localScale = new Vector3(0, 0, 1);
                            }
                        }
                    }
                    else
                    {
                        Transform but = transform.Find("Level2" + i + "But");
                        but.GetComponent<UI2DSprite>().color = new Color32(255, 255, 255, 120);
                        but.GetComponent<BoxCollider>().enabled = false;
                        for (int star = 1; star < 4; star++)
                        {
                            but.transform.Find("Level" + i + "Star" + star).transform.localScale = new Vector3(0, 0, 1);
                        }
                    }
                }
                break;
            case 3:
                // Same steps again, with City keys and Level3 button names.
                for (int i = 1; i < 6; i++)
                {
                    if (Shop.Get("level" + i + "City") == 1)
                    {
                        Transform but = transform.Find("Level3" + i + "But");
                        but.GetComponent<BoxCollider>().enabled = true;
                        but.GetComponent<UI2DSprite>().color = new Color32(255, 255, 255, 255);
                        for (int star = 1; star < 4; star++)
                        {
                            if (Shop.Get("level" + i + "CityStar" + star) == 1)
                            {
                                but.transform.Find("Level" + i + "Star" + star).transform.localScale = new Vector3(1, 1, 1);
                            }
                            else
                            {
                                but.transform.Find("Level" + i + "Star" + star).transform.localScale = new Vector3(0, 0, 1);
                            }
                        }
                    }
                    else
                    {
                        Transform but = transform.Find("Level3" + i + "But");
                        but.GetComponent<UI2DSprite>().color = new Color32(255, 255, 255, 120);
                        but.GetComponent<BoxCollider>().enabled = false;
                        for (int star = 1; star < 4; star++)
                        {
                            but.transform.Find("Level" + i + "Star" + star).transform.localScale = new Vector3(0, 0, 1);
                        }
                    }
                }
                break;
        }
    }

    private void Update() { }
}
