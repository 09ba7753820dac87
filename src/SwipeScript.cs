using UnityEngine;

/// <summary>
/// Aims with the finger: while it is held the line runs from the main ball to the finger and shows
/// only above the ball; lifting it there launches the balls toward that point.
/// </summary>
public class SwipeScript : MonoBehaviour
{
    private LineRenderer line;
    private bool aiming = false;

    void Awake()
    {
        line = gameObject.GetComponent<LineRenderer>();
        line.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!Ballz.instance.canStart || Ballz.instance.GetPause())
        {
            aiming = false;
            return;
        }
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        point.z = 0;
        Vector3 from = BallsManager.instance.ballMainObject.transform.position;
        if (Input.GetMouseButtonDown(0))
        {
            aiming = true;
        }
        if (aiming && Input.GetMouseButton(0))
        {
            line.SetPositions(new Vector3[2] { from, point });
            line.enabled = point.y > from.y;
        }
        if (aiming && Input.GetMouseButtonUp(0))
        {
            aiming = false;
            line.enabled = false;
            if (point.y > from.y)
            {
                Ballz.instance.LaunchTo(point);
            }
        }
    }

    public void PrepareColor(Color c)
    {
        line.startColor = c;
        line.endColor = c;
    }
}
