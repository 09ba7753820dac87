/*
 * Controls two one-use power-ups, a doubled game speed and a ball shake, kept reachable through
 * the static instance. DoubleSpeed and Shake each play a clip, apply their effect and mark
 * themselves used, but only while Ballz.instance.canStart is false. Shake comes back by itself
 * through a coroutine, while speed stays used until ReleaseSpeed, which also resets
 * Time.timeScale. Every change to visibility or availability ends in ButtonColors, which gives
 * each button its own color when ready and grey when used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillsButtons : MonoBehaviour
{
    public static SkillsButtons instance;

    public GameObject shakeBut;
    public GameObject doubleSpeedBut;

    public AudioClip speedSound;
    public AudioClip shakeSound;

    private bool shakeAvailable = true;
    private bool speedAvailable = true;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // The earlier component is destroyed and the newer one takes the static slot on the
            // line after.
            Destroy(instance);
        }
        instance = this;

        ButtonColors();
    }

    public void DoubleSpeedVisibility(bool visible)
    {
        doubleSpeedBut.SetActive(visible);
        ButtonColors();
    }

    public void ShowShakeVisibility(bool visible)
    {
        shakeBut.SetActive(visible);
        ButtonColors();
    }

    public void DoubleSpeed() {

		if (speedAvailable && !Ballz.instance.canStart) {
			SoundController.control.PlayClip(speedSound);
			// Doubling Time.timeScale also speeds up scaled waits, so a shake used during double
			// speed comes back after 2.5 real seconds instead of 5.
			Time.timeScale = 2.0f;
			speedAvailable = false;
            ButtonColors();
		}
	}

    public void Shake() {

		if (shakeAvailable && !Ballz.instance.canStart) {
			SoundController.control.PlayClip(shakeSound);
			BallsManager.instance.Shake();
			shakeAvailable = false;
            ButtonColors();
            // The coroutine is started by its method name as a string, so renaming Releaser leaves
            // shake used for good without any compile error.
            StartCoroutine("Releaser");
		}
    }

	private IEnumerator Releaser() {
        yield return new WaitForSeconds(5f);
        ReleaseShake();
    }

    public void ReleaseShake() {
        shakeAvailable = true;
        ButtonColors();
    }

    public void ReleaseSpeed() {
        // Speed does not come back on its own; this is the only shown place that restores normal
        // time and availability.
        Time.timeScale = 1f;
        speedAvailable = true;
        ButtonColors();
    }

    public void ButtonColors() {

        Button bs = shakeBut.GetComponent<Button>();
        // ColorBlock is a struct, so the edited copy takes effect only once it is assigned back to
        // bs.colors.
        ColorBlock cbs = bs.colors;

        if(shakeAvailable) {
            // Normal, highlighted and pressed get the same color so the button keeps one look when
            // hovered or pressed.
            cbs.normalColor = GameController.ColorTypeConverter.HexToColor("#3A86DB");
            cbs.highlightedColor =  GameController.ColorTypeConverter.HexToColor("#3A86DB");
            cbs.pressedColor =  GameController.ColorTypeConverter.HexToColor("#3A86DB");
            bs.colors = cbs;
        }
        else
        {
            cbs.normalColor = GameController.ColorTypeConverter.HexToColor("#4D505C");
            cbs.highlightedColor =  GameController.ColorTypeConverter.HexToColor("#4D505C");
            cbs.pressedColor =  GameController.ColorTypeConverter.HexToColor("#4D505C");
            bs.colors = cbs;
        }
        

        Button bd = doubleSpeedBut.GetComponent<Button>();
        ColorBlock cbd = bd.colors;

        if(speedAvailable) {
            cbd.normalColor = GameController.ColorTypeConverter.HexToColor("#E91574");
            cbd.highlightedColor = GameController.ColorTypeConverter.HexToColor("#E91574");
            cbd.pressedColor = GameController.ColorTypeConverter.HexToColor("#E91574");
            bd.colors = cbd;
        }
        else
        {
            cbd.normalColor = GameController.ColorTypeConverter.HexToColor("#4D505C");
            cbd.highlightedColor = GameController.ColorTypeConverter.HexToColor("#4D505C");
            cbd.pressedColor = GameController.ColorTypeConverter.HexToColor("#4D505C");
            bd.colors = cbd;
        }
        
    }

    public void PlaceTo(float topY)
    {
        // Places the panel at world x 0 and z 0, with topY as its height.
        gameObject.transform.position = new Vector3(0f, topY, 0f);
    }


}
