/*
 * Drives one ball with a 2D rigidbody. TargetPosition puts it at a start point, shows it and
 * launches it toward a target at a fixed speed. About 0.1 s later it becomes active. Shake nudges
 * it out of slow, nearly axis-aligned motion. Once active, touching the object named BottomBound
 * stops and parks the ball and reports it to BallsManager.instance. Awake must run before
 * TargetPosition or Shake, since they use the cached body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallScript : MonoBehaviour {

    private float speed = 750f;
    private Rigidbody2D body;

    private bool active = false;

    private Vector2 shake;

    void Awake () {
        body = GetComponent<Rigidbody2D>();
        // At 750 units per second, discrete detection could let the ball pass through thin
        // colliders between physics steps.
        body.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
    }

    void Start () {
        // Each ball draws its own fixed offset once, with integer components from -160 to 159;
        // Shake reuses it on every call.
        System.Random r = new System.Random();
        float y = r.Next(-160, 160);
        float x = r.Next(-160, 160);
        shake = new Vector2(x, y);
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void TargetPosition(Vector3 position, Vector3 from)
    {
        transform.position = from;
        Show();
        // Only the direction is taken from the target; the magnitude is always speed, so near and
        // far targets launch equally fast.
        Vector3 velocity = (position - transform.position).normalized * speed;
        body.velocity = velocity;
        // The short delay keeps a BottomBound contact right at launch from ending the ball at
        // once.
        StartCoroutine(Activate());
        Debug.Log(" speed y = " + body.velocity.y);
    }

    public void Hide()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public void Shake()
    {
        // After adding the offset, any component under 40 in magnitude is forced to ±40 by its
        // sign, with zero going to -40. For example, (10, -300) becomes (40, -300). The velocity
        // is rewritten only if one of the components was forced.
        body.velocity += shake;
        
        float y = body.velocity.y;
        float x = body.velocity.x;

        bool needShake = false;

        if (System.Math.Abs(body.velocity.y) < 40)
        {
            if (y > 0)
            {
                y = 40;
            } else
            {
                y = -40;
            }
            needShake = true;
        }
        if (System.Math.Abs(body.velocity.x) < 40)
        {
            if (x > 0)
            {
                x = 40;
            }
            else
            {
                x = -40;
            }
            needShake = true;
        }
        if (needShake)
        {
            body.velocity = new Vector2(x, y);
        }
    }

    public void Show()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }

    private IEnumerator Activate()
    {
        yield return new WaitForSeconds(0.1f);
        active = true;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Equals("BottomBound") && active)
        {
            Debug.Log("Collision " + collision.gameObject.name);
            body.velocity = Vector2.zero;
            active = false;
            // Parks the ball 10 units above the bottom bound's top edge, at its current x, so the
            // next launch starts from there.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, BottomBoundScript.topY + 10, 0);
            BallsManager.instance.finishBall(this.gameObject);
        }
    }
}
