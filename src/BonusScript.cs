/*
 * Runs one bonus pickup. When a ball touches a live pickup, it plays a sound, reports the catch
 * and becomes a small falling circle, then parks above the bottom bar when it reaches BottomBound.
 * A live pickup that reaches BottomBound is removed instead. Once BonusManager sets target, Update
 * flies it there.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour
{
    Rigidbody2D body;
    public Sprite circle;
    BoxCollider2D box;
    [HideInInspector]
    public Transform target;
    float speed = 600;
    float speedCollect = 1000;
    bool active;
    bool live;
    public AudioClip hitSound;
    // Start is called before the first frame update
    void Start()
    {
        body = gameObject.GetComponent<Rigidbody2D>();
        box = gameObject.GetComponent<BoxCollider2D>();
        active = true;
        live = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            // At speedCollect 1000 units per second, a 0.016 s frame moves it 16 units.
            float step = speedCollect * Time.deltaTime; 
            transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (active)
        {
            if (collision.gameObject.tag == "Ball" && live)
            {
                live = false;
                SoundController.control.PlayClip(hitSound);
                BonusManager.instance.BonusCatch(gameObject);
                body.velocity = Vector2.down * speed;
                gameObject.transform.localScale = new Vector3(40, 40, 0);
                gameObject.GetComponent<SpriteRenderer>().sprite = circle;
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                // A small trigger collider gets no physics response, so the falling circle does
                // not bounce off balls or boxes.
                box.isTrigger = true;
                box.size = new Vector2(0.5f, 0.5f);
            }
            if (collision.gameObject.name == "BottomBound" && !live)
            {
                body.velocity = Vector2.zero;
                body.bodyType = RigidbodyType2D.Static;
                active = false;
                // Parked 10 units above BottomBoundScript.topY and made static and inactive, so it
                // ignores further triggers until collected.
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, BottomBoundScript.topY + 10, 0);
            }
            else if (collision.gameObject.name == "BottomBound" && live)
            {
                BonusManager.instance.BonusDie(gameObject);
            }
        }
        
    }
}
