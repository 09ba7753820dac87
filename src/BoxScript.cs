/*
 * Handles one box in the grid. Setting Health stores both the current and starting value, colours
 * the box and shows the number. Each ball collision takes one point, and at zero the sprite is
 * hidden and BoxesManager receives the starting health, which becomes score. The colour follows
 * fixed health bands.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxScript : MonoBehaviour
{
    Text healthText;
    int health;
    int startHealth;
    string hexColor;
    Color color;
    SpriteRenderer sr;
    public AudioClip hitSound;

    /// <summary>
    /// The label under the first grandchild is cached here because BoxesManager sets Health right
    /// after Instantiate, before Start would run.
    /// </summary>
    void Awake()
    {
        healthText = transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
        sr = gameObject.GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int Health
    {
        get { return health; }
        set {
            health = value;
            startHealth = value;
            ColorCheck();
            healthText.text = health.ToString();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            SoundController.control.PlayClip(hitSound);
            health--;
            healthText.text = health.ToString();
            if (health == 0)
            {
                GetComponent<SpriteRenderer>().enabled = false;
                // Passing startHealth rather than the remaining 0 lets the box's full value count
                // toward the round's score.
                BoxesManager.instance.BoxDie(gameObject, startHealth);
            }
            else
            {
                ColorCheck();
            }
        }
    }

    void ColorCheck()
    {
        // Bands are tested upward: under 5, 10, 20, 30, 40, 50, 70, 90, 120, 150, 180, 210, 250,
        // 300, 350, 400 and 500, then one colour for 500 and above. A health of 45 lands in the
        // sixth band.
        if (health < 5)
        {
            hexColor = "#00B4CF";
        }
        else if (health < 10)
        {
            hexColor = "#009EF5";
        }
        else if (health < 20)
        {
            hexColor = "#1089F4";
        }
        else if (health < 30)
        {
            hexColor = "#3645AF";
        }
        else if (health < 40)
        {
            hexColor = "#5C2EB1";
        }
        else if (health < 50)
        {
            hexColor = "#931BA9";
        }
        else if (health < 70)
        {
            hexColor = "#E81457";
        }
        else if (health < 90)
        {
            hexColor = "#F43828";
        }
        else if (health < 120)
        {
            hexColor = "#FF4B0A";
        }
        else if (health < 150)
        {
            hexColor = "#FF8E00";
        }
        else if (health < 180)
        {
            hexColor = "#FFE819";
        }
        else if (health < 210)
        {
            hexColor = "#C5D81E";
        }
        else if (health < 250)
        {
            hexColor = "#7FBC39";
        }
        else if (health < 300)
        {
            hexColor = "#3FA742";
        }
        else if (health < 350)
        {
            hexColor = "#008C7D";
        }
        else if (health < 400)
        {
            hexColor = "#1A5B54";
        }
        else if (health < 500)
        {
            hexColor = "#370CE8";
        }
        else
        {
            hexColor = "#2C119D";
        }
        color = GameController.ColorTypeConverter.HexToColor(hexColor);
        sr.material.color = color;
    }
}
