/*
 * Puts the first child, the bonus template, in column 0 of the row just above the top edge. It
 * uses the cell width and padding that BoxGroupScript set in Awake, which has run before any
 * Start. The scale is the cell width divided by 1.2, and size is only logged.
 */
using UnityEngine;

public class BonusGroupScript : MonoBehaviour
{
    [HideInInspector]
    public float size;
    [HideInInspector]
    public float realWidth;
    [HideInInspector]
    public float realPadding;

    // Start is called before the first frame update
    void Start()
    {
        PrepareGroup();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void PrepareGroup()
    {
        Transform child = gameObject.transform.GetChild(0);
        SpriteRenderer sp = child.gameObject.GetComponent<SpriteRenderer>();
        size = sp.bounds.size.x;

        realWidth = BoxGroupScript.instance.realWidth;
        realPadding = BoxGroupScript.instance.realPadding;
        Debug.Log(size + " " + realPadding + " " + realWidth);

        child.position = new Vector3(-BoxGroupScript.WORLD_WIDTH + realPadding + realWidth / 2, BoxGroupScript.WORLD_HEIGHT + realWidth / 2, 1);
        child.localScale = new Vector3(realWidth / 1.2f, realWidth / 1.2f, 1);
}
}
