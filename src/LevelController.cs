using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round number shown at the top of the game screen.
/// </summary>
public class LevelController : MonoBehaviour
{
    public static LevelController control;
    private Text text;
    private int level = 1;

    void Awake()
    {
        if (control == null)
        {
            control = this;
        }
        else if (control != this)
        {
            Destroy(control);
        }
        control = this;
        text = gameObject.GetComponent<Text>();
        text.text = level.ToString();
    }

    public void Up()
    {
        level++;
        text.text = level.ToString();
    }
}
