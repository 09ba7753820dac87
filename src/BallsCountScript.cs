/*
 * Shows a ball-count label taken from the first child's Text. SetCount writes "x" plus the number.
 * SetPosition, started as a coroutine, waits 0.25 s, enables the label and places it 25 units
 * above BallMain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallsCountScript : MonoBehaviour {
    private Text text;

	void Awake () {
        text = transform.GetChild(0).gameObject.GetComponent<Text>();
    }

    void Start () {

    }

    void Update () {
		
	}

    public void SetCount(int cnt)
    {
        text.text = "x" + cnt;
    }

    public IEnumerator SetPosition()
    {
        yield return new WaitForSeconds(0.25f);
        SetActive(true);
        Vector3 pos = GameObject.Find("BallMain").transform.position;
        // The offset points toward x = 0; for example, BallMain at x = 100 puts the label at x =
        // 75.
        float offsetX = pos.x > 0 ? -25 : 25;
        gameObject.transform.position = pos + new Vector3(offsetX, 25, 0);
    }

    public void PrepareColor(Color c)
    {
        text.color = c;
    }

    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }
}
