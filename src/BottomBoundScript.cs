/*
 * Sizes the bottom bar. SetBar draws a line-renderer band of the given height up from the bottom
 * edge, resizes the collider, moves the dead-line child and publishes the bar's top as the shared
 * topY.
 */
using UnityEngine;

public class BottomBoundScript : MonoBehaviour
{
    LineRenderer lr;
    GameObject deadLine;
    BoxCollider2D box;
    [HideInInspector]
    public static float topY;

    void Awake()
    {
        lr = gameObject.GetComponent<LineRenderer>();
        box = gameObject.GetComponent<BoxCollider2D>();
        deadLine = gameObject.transform.GetChild(0).gameObject;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public float SetBar(float height)
    {
        float lineY = -BoxGroupScript.WORLD_HEIGHT + height / 2;
        // With WORLD_HEIGHT 400 and height 100, the line sits at -350 and topY is -300.
        topY = -BoxGroupScript.WORLD_HEIGHT + height;
        Vector3[] points = new Vector3[2] { new Vector3(-BoxGroupScript.WORLD_WIDTH, lineY, 1), new Vector3(BoxGroupScript.WORLD_WIDTH, lineY, 1) };
        lr.SetPositions(points);
        lr.widthMultiplier = height;
        // Reads the collider height before the resize below, so the offset depends on the previous
        // size.
        float pos = (height - box.size.y ) / 2;
        box.size = new Vector2(BoxGroupScript.WORLD_WIDTH * 2, height);
        box.offset = new Vector3(0, pos, 1);
        Debug.Log("pos = " + pos);
        deadLine.transform.position = new Vector3(0, deadLine.transform.position.y + height/2 + pos+ BoxGroupScript.instance.realWidth / 2, 0);
        return topY;
    }
}
