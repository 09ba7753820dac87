/*
 * Spawns and tracks the rows of numbered boxes. AddBoxes builds a row of r.count boxes in distinct
 * random columns, slides every box down one cell and returns the used columns for BonusManager.
 * BoxDie removes a broken box and adds its starting health to totalHealth, which CollectTotal
 * hands to GameController at round end. IsStrike reports an empty field, and ReleaseReward keeps
 * only the newest row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxesManager : MonoBehaviour
{
    public static int MAX_IN_ROW = 7;
    public static float PADDING_TRACE_VAL = 5;
    public static BoxesManager instance;
    public GameObject boxMain;
    int boxesCount;
    List<GameObject> boxes;
    List<GameObject> lastRow;
    int totalHealth;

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
        boxes = new List<GameObject>();
    }

    public List<int> AddBoxes(RoundManager.Round r)
    {
        lastRow = new List<GameObject>();
        Place p = getRandomPlaces(r.count);
        // Equals WORLD_HEIGHT - realWidth / 2 - TOP_BAR_HEIGHT, one cell plus the top bar below
        // the template row.
        float y = BoxGroupScript.WORLD_HEIGHT + BoxGroupScript.instance.realWidth / 2 - (BoxGroupScript.instance.realWidth + BoxGroupScript.TOP_BAR_HEIGHT);
        for (int i = 0; i < r.count; i++)
        {
            GameObject boxGroup = Instantiate(boxMain);
            boxGroup.SetActive(true);
            // r.health needs at least r.count entries, one per new box.
            boxGroup.GetComponent<BoxScript>().Health = r.health[i];
            boxGroup.transform.position = new Vector3(-BoxGroupScript.WORLD_WIDTH + p.places[i], y, 1);
            boxes.Add(boxGroup);
            lastRow.Add(boxGroup);
        }
        StartCoroutine(SlideAll(BoxGroupScript.instance.realWidth + BoxGroupScript.instance.realPadding));
        boxesCount += r.count;
        return p.excludes;
    }

    public Place getRandomPlaces(int count)
    {
        float width = BoxGroupScript.instance.realWidth;
        float halfWidth = width / 2;
        List<float> places = new List<float>(count);
        float padding = BoxGroupScript.instance.realPadding;
        List<int> tmp = new List<int>(count);
        int iter = 0;
        System.Random r = new System.Random();
        while(true)
        {
            // No columns are excluded here, and the 1000-draw limit still bounds the loop.
            int pos = r.Next(0, MAX_IN_ROW);
            if (!tmp.Contains(pos))
            {
                tmp.Add(pos);
                places.Add(padding + padding * pos + pos * width + halfWidth);
            }
            iter++;
            if (iter >= 1000 || places.Count >= count)
                break;
        }
        return new Place(places, tmp);
    }

    IEnumerator SlideAll(float height)
    {
        int steps = 10;
        float delay = 0.02f;
        float way = height / steps;
        for (int i = 0; i < steps; i++)
        {
            for (int t = 0; t < boxes.Count; t++)
            {
                boxes[t].transform.position += Vector3.down * way;
            }
            yield return new WaitForSeconds(delay);
        }
    }

    public void CollectTotal()
    {
        GameController.control.AddTotalScore(totalHealth);
        totalHealth = 0;
    }

    public void BoxDie(GameObject box, int health)
    {
        totalHealth += health;
        boxes.Remove(box);
        lastRow.Remove(box);
        Destroy(box);
        boxesCount--;
        // Destroy takes effect at the end of the frame, so the box's position and colour are still
        // readable for the particles.
        BoxGroupScript.instance.Particles(box);
    }

    public void ReleaseReward()
    {
        // Assumes lastRow is the tail of boxes, as AddBoxes appends it last. Older boxes are
        // destroyed and the list becomes lastRow.
        for (int i = 0; i < boxes.Count - lastRow.Count; i++)
        {
            Destroy(boxes[i]);
            boxesCount--;
        }
        boxes = lastRow;
    }

    public bool IsStrike()
    {
        return boxesCount == 0;
    }

    public class Place
    {
        public List<float> places;
        public List<int> excludes;
        public Place(List<float> _places, List<int> _excludes)
        {
            places = _places;
            excludes = _excludes;
        }
    }
}
