/*
 * Runs the continue countdown. SetTimer plays audio and fills the timer image by 0.005 every 0.025
 * s, so a full fill takes about 200 steps, roughly 5 s, and then ends the game. WatchVideo spends
 * one chance, breaks the loop through needWait and shows an ad. ReleaseGame zeroes the fill and
 * resumes play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContinueManager : MonoBehaviour
{
    public static ContinueManager manager;
    private float timerSeconds; // = 0.025f
    private float counter = 0;
    public Image timer;
    private AudioSource audioSource;
    private int currentChance = 0;

    private bool needWait = true;

    void Awake()
    {
        if (manager == null)
        {
            manager = this;
            audioSource = gameObject.GetComponent<AudioSource>();
        }
    }

    // Use this for initialization
    void Start()
    {
        timerSeconds = 0.025f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator SetTimer()
    {
        audioSource.Play();
        // needWait is checked only between waits, so WatchVideo stops the fill after at most one
        // more step.
        while (counter < 1 && needWait)
        {
            yield return new WaitForSeconds(timerSeconds);
            counter += 0.005f;
            timer.fillAmount = counter;
        }
        if (needWait)
        {
            Ballz.instance.GameOver();
        }
        else
        {
            // Restores the flag so the next countdown runs normally; counter is cleared only by
            // ReleaseGame.
            needWait = true;
        }
        Debug.Log("end SetTimer");
        audioSource.Stop();
    }

    public bool AvailableContinue()
    {
        // Chances 0, 1 and 2 allow a continue, so after the third WatchVideo this returns false.
        return currentChance < 3;
    }

    public void WatchVideo()
    {
        currentChance += 1;
        needWait = false;
        AppoDealController.control.ShowByPriority();
    }

    public void ReleaseGame()
    {
        counter = 0;
        Ballz.instance.ReleaseGame();
    }
}
