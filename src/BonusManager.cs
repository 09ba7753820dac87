/*
 * Spawns, slides and collects the pickups that add balls. Each round AddBonuses resets lastRow and
 * waitBonusCount, places r.bonus pickups in the columns the boxes left free, and slides every
 * tracked pickup down one cell. BonusCatch moves a hit pickup from bonuses into catched and raises
 * waitBonusCount. At round end Collect sends the caught pickups to the landed ball and destroys
 * them, and uncaught pickups that reach the bottom go through BonusDie.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusManager : MonoBehaviour
{
    public static int MAX_IN_ROW = 7;
    public static float PADDING_TRACE_VAL = 5;
    public GameObject bonusMain;
    int bonusCount;
    List<GameObject> bonuses;
    List<GameObject> lastRow;
    List<GameObject> catched;
    public static BonusManager instance;
    public int waitBonusCount;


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
        bonuses = new List<GameObject>();
        catched = new List<GameObject>();
    }

    public void AddBonuses(RoundManager.Round r, List<int> excludes)
    {
        lastRow = new List<GameObject>();
        waitBonusCount = 0;
        Place p = getRandomPlaces(r.bonus, excludes);
        // Spawn height matches the boxes: one cell width plus the top bar below the template row
        // at WORLD_HEIGHT + realWidth / 2.
        float y = BoxGroupScript.WORLD_HEIGHT + BoxGroupScript.instance.realWidth / 2 - (BoxGroupScript.instance.realWidth + BoxGroupScript.TOP_BAR_HEIGHT);
        for (int i = 0; i < r.bonus; i++)
        {
            GameObject bonusGroup = Instantiate(bonusMain);
            bonusGroup.SetActive(true);
            bonusGroup.transform.position = new Vector3(-BoxGroupScript.WORLD_WIDTH + p.places[i], y, 1);
            bonuses.Add(bonusGroup);
            lastRow.Add(bonusGroup);
        }
        StartCoroutine(SlideAll(BoxGroupScript.instance.realWidth + BoxGroupScript.instance.realPadding));
        bonusCount += r.bonus;
    }

    public Place getRandomPlaces(int count, List<int> excepts)
    {
        float width = BoxGroupScript.instance.realWidth;
        float halfWidth = width / 2;
        List<float> places = new List<float>(count);
        float padding = BoxGroupScript.instance.realPadding;
        List<int> tmp = new List<int>(count);
        int iter = 0;
        System.Random r = new System.Random();
        while (true)
        {
            // Draws columns 0 to 6 until count distinct free ones are found or 1000 draws pass, so
            // the result can hold fewer places than count.
            int pos = r.Next(0, MAX_IN_ROW);
            if (!tmp.Contains(pos) && !excepts.Contains(pos))
            {
                tmp.Add(pos);
                // This is the column's centre from the left edge. With width 30 and padding 3.75,
                // column 2 gives 3.75 * 3 + 60 + 15 = 86.25.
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
        // Moves every pickup by height in 10 steps of 0.02 s, so the slide takes about 0.2 s.
        float way = height / steps;
        for(int i = 0; i < steps; i++)
        {
            for(int t = 0; t < bonuses.Count; t++)
            {
                bonuses[t].transform.position += Vector3.down * way;
            }
            yield return new WaitForSeconds(delay);
        }
    }

    public void ReleaseReward()
    {
        // Relies on the newest row being the tail of bonuses, since AddBonuses appends it last.
        // Everything before it is destroyed.
        for (int i = 0; i < bonuses.Count - lastRow.Count; i++)
        {
            Destroy(bonuses[i]);
            bonusCount--;
        }
        bonuses = lastRow;
    }

    public void CollectAll(GameObject ball)
    {
        StartCoroutine(Collect(ball));
    }

    IEnumerator Collect(GameObject ball)
    {
        for (int i = 0; i < catched.Count; i++)
        {
            catched[i].GetComponent<BonusScript>().target = ball.transform;
        }
        // BonusScript moves toward target each frame, so this wait gives pickups time to fly to
        // the ball before they are destroyed.
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < catched.Count; i++)
        {
            Destroy(catched[i]);
            bonusCount--;
        }
        catched = new List<GameObject>();
    }

    public void BonusCatch(GameObject bonus)
    {
        // The membership test counts a repeated catch of the same pickup only once.
        if (bonuses.Contains(bonus))
        {
            waitBonusCount++;
            bonuses.Remove(bonus);
            lastRow.Remove(bonus);
            catched.Add(bonus);
            Debug.Log("bonuses = " + bonuses.Count);
        }
    }

    public void BonusDie(GameObject bonus)
    {
        if (bonuses.Contains(bonus))
        {
            bonuses.Remove(bonus);
            lastRow.Remove(bonus);
            Destroy(bonus);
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
