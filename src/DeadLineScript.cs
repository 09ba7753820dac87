/*
 * Detects a box crossing the dead line. The first box to enter while active starts
 * Ballz.ShowContinue on this component and disarms the line until Release is called. Every
 * entering box has its collider turned into a trigger.
 */
using UnityEngine;

public class DeadLineScript : MonoBehaviour
{
    public static DeadLineScript instance;
    public bool active = true;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Box" && active)
        {
            active = false;
            Debug.Log("collision dead line " + collision.gameObject.tag);
            StartCoroutine(Ballz.instance.ShowContinue());
        }
        if (collision.gameObject.tag == "Box")
        {
            collision.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        }
    }

    public void Release()
    {
        active = true;
    }
}
