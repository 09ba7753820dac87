/*
 * Holds the player's saved state as a singleton. The first instance survives scene loads, becomes
 * control and loads GameInfo as JSON from gameInfo.dat under persistentDataPath; later instances
 * destroy themselves. Every mutator changes gi and then rewrites the whole file at once. Static
 * helpers format short score text and convert colors to and from hex strings.
 */
using UnityEngine;
using System;
using System.IO;


public class GameController : MonoBehaviour {
    //Static instance of GameController which allows it to be accessed by any other script.
    public static GameController control;

    //Variables you want to save
    public GameInfo gi;

    //Awake is called when the script instance is being loaded.
    void Awake()
    {
        //If we don't currently have a game control...
        if (control == null)
        {
            //...set this one to be it...
            DontDestroyOnLoad(gameObject);
            control = this;
            // Loading happens before any caller can reach control, so mutators see the saved
            // values when the file exists.
            control.Load();
            //...and if we do...
        }
        else if (control != this)
        {
            //...destroy this one, because we don't need another.
            Destroy(gameObject);
        }
    }

    public void Save()
    {
        string json = JsonUtility.ToJson(this.gi);
        // Overwrites the whole file with the full object on every call.
        File.WriteAllText(Application.persistentDataPath + "/gameInfo.dat", json); //you can call it anything you want
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/gameInfo.dat"))
        {
            try
            {
                string json = File.ReadAllText(Application.persistentDataPath + "/gameInfo.dat");
                // If the file is missing or its JSON is rejected with ArgumentException, gi keeps
                // its current value; other exceptions from reading propagate.
                gi = JsonUtility.FromJson<GameInfo>(json);
            }
            catch (ArgumentException)
            {
            }
        }
    }

    public void AddScore(int score)
    {
        // Stores the score only if it beats bestScore, but saves either way.
        gi.addScore(score);
        Save();
    }

    public void AddTotalScore(int score)
    {
        gi.AddTotalScore(score);
        Save();
    }

    public void SwitchSound()
    {
        Debug.Log("AWDA");
        gi.SwitchSound();
        Save();
    }

    public void SelectSkin(int skinId)
    {
        gi.currentSkin = skinId;
        Save();
    }

    public static string GetShortScore(int val)
    {
        // Integer division runs before the cast, and the largest matching unit wins. For example,
        // 1,500,000 gives "1M" and 999 gives "999". Negative values are never at least 1 in any
        // unit, so -5000 returns "-5000".
        double thousands = Math.Floor((double)(val / 1000));
        double milliones = Math.Floor((double)(val / 1000000));
        double milliards = Math.Floor((double)(val / 1000000000));
        return milliards >= 1 ? milliards + "B" : milliones >= 1 ? milliones + "M" : thousands >= 1 ? thousands + "K" : val.ToString();
    }

    public static class ColorTypeConverter
    {
        public static string ToRGBHex(Color c)
        {
            // Alpha is dropped. Each channel is clamped to 0–1, scaled and truncated, so 0.5 gives
            // 127, written "7F".
            return string.Format("#{0:X2}{1:X2}{2:X2}", ToByte(c.r), ToByte(c.g), ToByte(c.b));
        }

        private static byte ToByte(float f)
        {
            f = Mathf.Clamp01(f);
            return (byte)(f * 255);
        }

        public static Color HexToColor(string hex)
        {
            // Expects "#RRGGBB" and skips the first character. Strings shorter than seven
            // characters throw from Substring, and non-hex digits throw from byte.Parse. Alpha is
            // always 255.
            byte r = byte.Parse(hex.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
            return new Color32(r, g, b, 255);
        }

    }

    [Serializable]
    public class GameInfo
    {
        public int totalScore = 0;
        public int bestScore = 0;
        public bool soundOn = true;
        public int currentSkin = 0;
        public int currentWorld = 0;

        /// <summary>
        /// Resets the fields except currentWorld, which keeps its initializer value of 0.
        /// </summary>
        public GameInfo()
        {
            totalScore = 0;
            bestScore = 0;
            soundOn = true;
            currentSkin = 0;
        }

        public void addScore(int score)
        {
            if (score > bestScore)
            {
                bestScore = score;
            }
        }

        public void AddTotalScore(int score)
        {
            // Adds without any bound check; callers pass the points to accumulate.
            totalScore += score;
        }

        public void SwitchSound()
        {
            soundOn = !soundOn;
        }
    }
}
