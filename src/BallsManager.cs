/*
 * Launches and tracks the player's balls for one shot. LaunchTo resets the return counter, and
 * LaunchBalls spawns ballzCount copies of ballMainObject one every 0.09 s while counting the label
 * down, then hides the label and the main ball. Each returning ball calls finishBall. When the
 * number of returns equals ballzCount, the main ball reappears where that last ball is and
 * Ballz.RoundEnd takes over. AddBalls raises ballzCount and refreshes the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallsManager : MonoBehaviour
{
    public GameObject ballMainObject;
    public GameObject ballCountObject;
    [HideInInspector]
    public int ballzCount;
    List<GameObject> balls;
    private int finishedCount;
    public static BallsManager instance;

    /// <summary>
    /// If another instance is registered, its component is destroyed, so the most recently awakened
    /// manager owns the static reference.
    /// </summary>
    private void Awake()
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
        balls = new List<GameObject>();
    }

    public void PrepareColors(Color c)
    {
        for (int i = 0; i < balls.Count; i++)
        {
            balls[i].GetComponent<SpriteRenderer>().material.color = c;
        }
        ballMainObject.GetComponent<SpriteRenderer>().material.color = c;
        ballCountObject.GetComponent<BallsCountScript>().PrepareColor(c);
    }

    public void AddBalls(int cnt)
    {
        ballzCount += cnt;
        ballCountObject.GetComponent<BallsCountScript>().SetCount(ballzCount);
        StartCoroutine(ballCountObject.GetComponent<BallsCountScript>().SetPosition());
    }

    private GameObject getBall()
    {
        GameObject go = Instantiate(ballMainObject);
        DoNotInterract(go);
        return go;
    }

    /// <summary>
    /// Turns off physics contact between the new ball and every listed ball and the main ball, so
    /// fired balls pass through each other.
    /// </summary>
    public void DoNotInterract(GameObject go)
    {
        Collider2D goCol = go.GetComponent<Collider2D>();
        for (int i = 0; i < balls.Count; i++)
        {
            Physics2D.IgnoreCollision(goCol, balls[i].GetComponent<Collider2D>());
        }
        Physics2D.IgnoreCollision(goCol, ballMainObject.GetComponent<Collider2D>());
    }

    // Start is called before the first frame update
    void Start()
    {
        AddBalls(1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LaunchTo(Vector3 position)
    {
        finishedCount = 0;
        StartCoroutine(LaunchBalls(position));
    }

    public void finishBall(GameObject ball)
    {
        finishedCount++;
        ball.GetComponent<BallScript>().Hide();
        // Equality is tested before this ball is removed, so round end fires once per launch, on
        // the last ball back; that ball's position becomes the next firing point.
        if (finishedCount == ballzCount)
        {
            finishedCount = 0;
            ballMainObject.SetActive(true);
            ballMainObject.transform.position = ball.transform.position;
            Ballz.instance.RoundEnd(ballMainObject);
        }
        balls.Remove(ball);
        Destroy(ball);
    }

    IEnumerator LaunchBalls(Vector3 position)
    {
        BallsCountScript cnt = ballCountObject.GetComponent<BallsCountScript>();
        for (int i = 0; i < ballzCount; i++)
        {
            GameObject ball = getBall();
            ball.GetComponent<BallScript>().TargetPosition(position, ballMainObject.transform.position);
            // The last ball leaves the label alone because it is hidden after the loop; with 3
            // balls the label shows 2, then 1.
            if (i != ballzCount - 1)
            {
                cnt.SetCount(ballzCount - (i + 1));
            }
            yield return new WaitForSeconds(0.09f);
            // A ball joins the list only after its wait, so for its first 0.09 s Shake and
            // PrepareColors do not reach it.
            balls.Add(ball);
        }
        cnt.SetActive(false);
        ballMainObject.SetActive(false);
    }

    public void Shake()
    {
        for (int i = 0; i < balls.Count; i++)
        {
            balls[i].GetComponent<BallScript>().Shake();
        }
    }
}
