/*
 * Drives a skin browsing screen over the shared SkinsController cursor. Start caches the
 * GameController, SkinsController and SoundController singletons, then ReadySkins writes the
 * player's total score and shows the skin returned by skinsManager.Next(). NextSkin and PrevSkin
 * move the cursor and redraw through SetSkin, which sets the required-score label, the arrows, the
 * preview color and the select button's look. SelectSkin hands the current skin to both
 * GameController and SkinsController and loads another scene, but only when IsAvailable passes for
 * the total score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.Analytics;

public class UISkins : MonoBehaviour
{
    private GameController gameController;
    private SoundController soundController;
    private SkinsController skinsManager;

    public Text totalText;
    public Text needScoreText;
    public GameObject leftImage, rightImage;
    public GameObject selectedSkin;
    public GameObject selectBut;
    public Text selectText;

    void Start()
    {
        this.gameController = GameController.control;
        this.skinsManager = SkinsController.control;
        this.soundController = SoundController.control;
        ReadySkins();
        
        // Sends an analytics event named "skins" with no parameters each time this screen starts.
        Analytics.CustomEvent("skins", new Dictionary<string, object>(){});
    }

    public void ReadySkins()
    {
        totalText.text = "Total <color=#FFFFFF>"+GameController.GetShortScore(gameController.gi.totalScore)+"</color>";

        // The first skin shown is whatever Next() returns, not a separate read of the current
        // position.
        Skin current = skinsManager.Next();
        SetSkin(current);
    }

    public void SetSkin(Skin skin)
    {
        if(skin != skinsManager.GetChoice())
        {
            // Availability is asked of the manager with the total score alone; the skin passed in
            // is not an argument, so green versus pink follows the manager's current state.
            if(skinsManager.IsAvailable(gameController.gi.totalScore))
            {
                needScoreText.text = "Total <color=#2EB03A>"+GameController.GetShortScore(skin.GetNeedScore())+"</color>";
            }
            else
            {
                needScoreText.text = "Total <color=#E91574>"+GameController.GetShortScore(skin.GetNeedScore())+"</color>";
            }
        }
        else
        {
            needScoreText.text = "<color=#2EB03A>SELECTED</color>";
        }

        // Each arrow is hidden when there is nothing further on its side.
        if(skinsManager.HasPrev())
        {
            leftImage.SetActive(true);
        }
        else
        {
            leftImage.SetActive(false);
        }

        if(skinsManager.HasNext())
        {
            rightImage.SetActive(true);
        }
        else
        {
            rightImage.SetActive(false);
        }
        
        selectedSkin.GetComponent<Image>().color  = GameController.ColorTypeConverter.HexToColor(skin.GetColor());
        

        Button but = selectBut.GetComponent<Button>();
        ColorBlock cb = but.colors;

        // The same availability check decides the button look here and whether SelectSkin acts.
        if(skinsManager.IsAvailable(gameController.gi.totalScore))
        {            
            cb.normalColor = GameController.ColorTypeConverter.HexToColor("#E91574");
            cb.highlightedColor = GameController.ColorTypeConverter.HexToColor("#E91574");
            cb.pressedColor = GameController.ColorTypeConverter.HexToColor("#E91574");
            but.colors = cb;

            selectText.color = GameController.ColorTypeConverter.HexToColor("#FFFFFF");
        }
        else
        {
            cb.normalColor = GameController.ColorTypeConverter.HexToColor("#313543");
            cb.highlightedColor = GameController.ColorTypeConverter.HexToColor("#313543");
            cb.pressedColor = GameController.ColorTypeConverter.HexToColor("#313543");
            but.colors = cb;

            selectText.color = GameController.ColorTypeConverter.HexToColor("#5A5D69");
        }
    }

    public void NextSkin()
    {
        // The click sound plays even at either end of the list, where the cursor and display stay
        // as they are.
        soundController.ClickSound();
        if(skinsManager.HasNext())
        {
            Skin current = skinsManager.Next();
            SetSkin(current);
        }
    }

    public void PrevSkin()
    {
        soundController.ClickSound();
        if(skinsManager.HasPrev())
        {
            Skin current = skinsManager.Previous();
            SetSkin(current);
        }
    }

    public void SelectSkin()
    {
        soundController.ClickSound();
        if(skinsManager.IsAvailable(gameController.gi.totalScore))
        {
            // GameController is given the skin before the manager's Select and the scene load,
            // which replaces this scene.
            gameController.SelectSkin(skinsManager.GetCurrent());
            skinsManager.Select();

			// Loads the scene at build index 3.
			SceneManager.LoadScene(3);
        }
    }
}
