/*
 * Runs a three-way character picker. Start reads the saved "character" choice, setting it to 1 on
 * the first run, and highlights that character. OnClick picks a branch from this object's name,
 * saves the new choice and applies the same highlighting. Highlighting gives each portrait its
 * selected or plain sprite, scales the chosen one to 1.2, sets the top preview sprite, makes only
 * the chosen label opaque and records the choice in the static selected_char.
 */
using UnityEngine;

public class chars : MonoBehaviour
{
    /// <summary>
    /// Each portrait has two sprites: the _2 one is shown while that character is selected and the
    /// _1 one otherwise.
    /// </summary>
    public Sprite char1_1;
    public Sprite char1_2;
    public Sprite char2_1;
    public Sprite char2_2;
    public Sprite char3_1;
    public Sprite char3_2;
    public GameObject char1;
    public GameObject char2;
    public GameObject char3;
    /// <summary>
    /// These are the preview sprites for characters 1, 2 and 3, shown one at a time on topChar1.
    /// </summary>
    public Sprite topChar1_1;
    public Sprite topChar1_2;
    public Sprite topChar1_3;
    /// <summary>
    /// The chosen character's label gets alpha 255 and the others get alpha 1 of 255, which leaves
    /// them almost invisible.
    /// </summary>
    public UILabel lab1;
    public UILabel lab2;
    public UILabel lab3;
    public GameObject topChar1;
    /// <summary>
    /// Because this is static, every instance shares it, and it holds whichever value from 1 to 3
    /// was written last.
    /// </summary>
    public static int selected_char;
    void Start()
    {
        // GetInt returns 0 for a missing key, so on the first run character 1 is stored and the
        // flag is set so later runs keep the saved choice.
        if (PlayerPrefs.GetInt("char_onetime") == 0)
        {
            PlayerPrefs.SetInt("character", 1);
            PlayerPrefs.SetInt("char_onetime", 1);
        }
        // These are three separate checks. A saved value outside 1–3 matches none of them, so the
        // scene keeps its inspector sprites and scales and selected_char stays unchanged.
        if (PlayerPrefs.GetInt("character") == 1)
        {
            char1.GetComponent<UI2DSprite>().sprite2D = char1_2;
            char2.GetComponent<UI2DSprite>().sprite2D = char2_1;
            char3.GetComponent<UI2DSprite>().sprite2D = char3_1;
            selected_char = 1;
            char1.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            char2.transform.localScale = new Vector3(1f, 1f, 1f);
            char3.transform.localScale = new Vector3(1F, 1f, 1f);
            topChar1.GetComponent<UI2DSprite>().sprite2D = topChar1_1;
            lab1.color = new Color32(255, 255, 255, 255);
            lab2.color = new Color32(255, 255, 255, 1);
            lab3.color = new Color32(255, 255, 255, 1);

        }
        if (PlayerPrefs.GetInt("character") == 2)
        {
            char1.GetComponent<UI2DSprite>().sprite2D = char1_1;
            char2.GetComponent<UI2DSprite>().sprite2D = char2_2;
            char3.GetComponent<UI2DSprite>().sprite2D = char3_1;
            selected_char = 2;
            char2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            char1.transform.localScale = new Vector3(1f, 1f, 1f);
            char3.transform.localScale = new Vector3(1f, 1f, 1f);
            topChar1.GetComponent<UI2DSprite>().sprite2D = topChar1_2;
            lab1.color = new Color32(255, 255, 255, 1);
            lab2.color = new Color32(255, 255, 255, 255);
            lab3.color = new Color32(255, 255, 255, 1);
        }
        if (PlayerPrefs.GetInt("character") == 3)
        {
            char1.GetComponent<UI2DSprite>().sprite2D = char1_1;
            char2.GetComponent<UI2DSprite>().sprite2D = char2_1;
            char3.GetComponent<UI2DSprite>().sprite2D = char3_2;
            selected_char = 3;
            char3.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            char2.transform.localScale = new Vector3(1f, 1f, 1f);
            char1.transform.localScale = new Vector3(1f, 1f, 1f);
            topChar1.GetComponent<UI2DSprite>().sprite2D = topChar1_3;
            lab1.color = new Color32(255, 255, 255, 1);
            lab2.color = new Color32(255, 255, 255, 1);
            lab3.color = new Color32(255, 255, 255, 255);
        }
    }
    /// <summary>
    /// The branch depends on this object's name. An object named anything other than char1, char2
    /// or char3 does nothing on click. Each branch repeats Start's matching branch, so keep the two
    /// in step when changing the visuals.
    /// </summary>
    void OnClick()
    {
        if (gameObject.name == "char1")
        {
            // The choice is saved first so that the next Start restores this same highlighting.
            PlayerPrefs.SetInt("character", 1);
            char1.GetComponent<UI2DSprite>().sprite2D = char1_2;
            char2.GetComponent<UI2DSprite>().sprite2D = char2_1;
            char3.GetComponent<UI2DSprite>().sprite2D = char3_1;
            selected_char = 1;
            char1.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            char2.transform.localScale = new Vector3(1f, 1f, 1f);
            char3.transform.localScale = new Vector3(1f, 1f, 1f);
            topChar1.GetComponent<UI2DSprite>().sprite2D = topChar1_1;
            lab1.color = new Color32(255, 255, 255, 255);
            lab2.color = new Color32(255, 255, 255, 1);
            lab3.color = new Color32(255, 255, 255, 1);

        }
        if (gameObject.name == "char2")
        {
            PlayerPrefs.SetInt("character", 2);
            char1.GetComponent<UI2DSprite>().sprite2D = char1_1;
            char2.GetComponent<UI2DSprite>().sprite2D = char2_2;
            char3.GetComponent<UI2DSprite>().sprite2D = char3_1;
            selected_char = 2;
            char2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            char1.transform.localScale = new Vector3(1f, 1f, 1f);
            char3.transform.localScale = new Vector3(1f, 1f, 1f);
            topChar1.GetComponent<UI2DSprite>().sprite2D = topChar1_2;
            lab1.color = new Color32(255, 255, 255, 1);
            lab2.color = new Color32(255, 255, 255, 255);
            lab3.color = new Color32(255, 255, 255, 1);

        }
        if (gameObject.name == "char3")
        {
            PlayerPrefs.SetInt("character", 3);
            char1.GetComponent<UI2DSprite>().sprite2D = char1_1;
            char2.GetComponent<UI2DSprite>().sprite2D = char2_1;
            char3.GetComponent<UI2DSprite>().sprite2D = char3_2;
            selected_char = 3;
            char3.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            char2.transform.localScale = new Vector3(1f, 1f, 1f);
            char1.transform.localScale = new Vector3(1f, 1f, 1f);
            topChar1.GetComponent<UI2DSprite>().sprite2D = topChar1_3;
            lab1.color = new Color32(255, 255, 255, 1);
            lab2.color = new Color32(255, 255, 255, 1);
            lab3.color = new Color32(255, 255, 255, 255);

        }

    }
}
