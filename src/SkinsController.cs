using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skins in order of the total score they need, and the picker's position among them, which
/// starts before the first skin.
/// </summary>
public class SkinsController : MonoBehaviour
{
    public static SkinsController control;

    private List<Skin> skins = new List<Skin>()
    {
        new Skin("#FFFFFF", 0),
        new Skin("#E91574", 100),
        new Skin("#3A86DB", 500),
        new Skin("#2EB03A", 1000),
        new Skin("#FFE819", 2500),
        new Skin("#FF8E00", 5000),
        new Skin("#931BA9", 10000)
    };
    private int current = -1;
    private Skin choice;

    void Awake()
    {
        if (control == null)
        {
            control = this;
        }
        else if (control != this)
        {
            Destroy(control);
        }
        control = this;
    }

    public Skin GetSkin(int id)
    {
        return skins[id];
    }

    public Skin Next()
    {
        current++;
        return skins[current];
    }

    public Skin Previous()
    {
        current--;
        return skins[current];
    }

    public bool HasNext()
    {
        return current < skins.Count - 1;
    }

    public bool HasPrev()
    {
        return current > 0;
    }

    public int GetCurrent()
    {
        return current;
    }

    public bool IsAvailable(int totalScore)
    {
        return totalScore >= skins[current].GetNeedScore();
    }

    /// <summary>
    /// The saved skin until Select marks the one at the picker's position.
    /// </summary>
    public Skin GetChoice()
    {
        if (choice == null)
        {
            choice = GetSkin(GameController.control.gi.currentSkin);
        }
        return choice;
    }

    public void Select()
    {
        choice = skins[current];
    }
}
