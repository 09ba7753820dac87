/*
 * Works out the grid layout from the template children. Awake sets the cell width and padding and
 * lines the children up just above the top edge, so other scripts can read realWidth and
 * realPadding from Start on. Start then sizes the bottom bar so a whole number of rows fit, and
 * moves BallGroup and the skill buttons onto it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxGroupScript : MonoBehaviour
{
    [HideInInspector]
    public static int WORLD_WIDTH = 240;
    [HideInInspector]
    public static int WORLD_HEIGHT = 400;
    [HideInInspector]
    public static int PADDING_TRACE_VAL;
    [HideInInspector]
    public static float TOP_BAR_HEIGHT = 60;
    [HideInInspector]
    public static float BOTTOM_BAR_HEIGHT = 100;
    [HideInInspector]
    public static BoxGroupScript instance;
    [HideInInspector]
    public float realPadding;
    [HideInInspector]
    public float realWidth;
    [HideInInspector]
    public float size;
    public GameObject bottomBound;
    public GameObject particles;
    ParticleSystem ps;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(instance);
        }
        instance = this;
        PrepareGroup();
    }

    void Start()
    {
        ps = particles.GetComponent<ParticleSystem>();
        SetDeadLine();
    }

    public void Particles(GameObject go)
    {
        particles.transform.position = go.transform.position;
        ps.GetComponent<ParticleSystemRenderer>().material.color = go.GetComponent<SpriteRenderer>().material.color;
        ps.Play(); 
    }

    public void PrepareGroup()
    {
        float factor = getBoxWidth();
        float paddingFactor = getPadding();
        for (int t = 0; t < gameObject.transform.childCount; t++)
        {
            Transform child = gameObject.transform.GetChild(t);
            SpriteRenderer sp = child.gameObject.GetComponent<SpriteRenderer>();
            // Each pass overwrites size, realWidth and realPadding, so the last child's sprite
            // width decides them.
            size = sp.bounds.size.x;

            realWidth = factor * size;
            realPadding = paddingFactor * size;

            child.position = new Vector3(-WORLD_WIDTH + realWidth * t + realPadding + realPadding * t + realWidth / 2, WORLD_HEIGHT + realWidth / 2, 1);
            child.localScale = new Vector3(factor, factor, 1);
        }
    }

    void SetDeadLine()
    {
        // With realWidth 30 and realPadding 3.75, workwidth = 800 - 190 = 610 and 18 rows of 33.75
        // fit. The 2.5 left over is added to the 100 bottom bar, giving 102.5.
        float workwidth = WORLD_HEIGHT*2 - (TOP_BAR_HEIGHT + BOTTOM_BAR_HEIGHT + instance.realWidth);
        int cellsInColumn = (int)(workwidth / (realWidth + realPadding));
        float restValue = workwidth - cellsInColumn * (realWidth + realPadding) + BOTTOM_BAR_HEIGHT;
        float pos = bottomBound.GetComponent<BottomBoundScript>().SetBar(restValue);
        GameObject.Find("BallGroup").transform.position = new Vector3(0, pos, 0);
        SkillsButtons.instance.PlaceTo(pos);
    }

    public float getBoxWidth()
    {
        // With PADDING_TRACE_VAL left at 0, 240 / 8 is integer division giving 30, and getPadding
        // then gives 30 / 8 = 3.75.
        float factor = WORLD_WIDTH / (BoxesManager.MAX_IN_ROW + 1) + PADDING_TRACE_VAL;
        return factor;
    }

    public float getPadding()
    {
        float factor = getBoxWidth() / (BoxesManager.MAX_IN_ROW + 1) - PADDING_TRACE_VAL;
        return factor;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
