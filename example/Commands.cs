/*
 * Reads one typed command, runs it against whatever scene is loaded, and answers with a line of
 * text. Run splits the line into words and hands them to Do. Do either drives the frame loop
 * (scene loads, waits, a swipe) or sends a script the message a finger, the physics or the UI
 * would send. Run then flushes pending destroys and scene loads. A handler that returns null has
 * nothing of its own to say, so Run answers with Status. Boxes, bonuses and flying balls are
 * looked up afresh on each call and numbered from 1 in object order, the numbering Show prints and
 * hit, catch, cross and drop take.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // Turns one typed command into what the player's finger, the physics engine or the UI event
    // system would send, and says what follows from it.
    public static class Commands
    {
        /// <summary>
        /// Program prints this at start, and Run adds it to every reply it can't read; Do's default
        /// case and a bad background argument answer with it too.
        /// </summary>
        public const string Help = "commands: game | skins | swipe X Y | wait S | hit N | catch N | land X | cross N | drop N | tap NAME | background on|off | show | quit";

        public static string Run(string line)
        {
            // Runs of spaces count as one separator, so " hit   2 " reads as the two words hit and
            // 2; a line of only spaces answers an empty string without running anything.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return "";
            }
            try
            {
                string said = Do(words);
                // Messages sent by a handler may call Destroy or LoadScene; flushing here carries
                // them out before Status or the reply counts objects, so a box destroyed by a hit
                // no longer shows.
                Engine.Flush();
                return said ?? Status();
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
            {
                // Only reading errors are caught: a missing word (w[1] past the end), a word that
                // isn't a number, or an int too large. For "hit" with no number the index error
                // lands here even with no ball flying, because Pick's argument is read before
                // Contact checks the ball. Other exception types are not caught here.
                return "can't read '" + line + "'; " + Help;
            }
        }

        static string Do(string[] w)
        {
            // Taken before the switch and used only by hit and catch: the first flying ball in
            // object order, or null when none is in flight.
            GameObject ball = Flying().FirstOrDefault();
            switch (w[0])
            {
                case "game":
                case "skins":
                    // The load only takes effect at the flush below, which builds the scene; the
                    // 25 frames then let Start and early coroutines run before Show describes the
                    // result.
                    SceneManager.LoadScene(w[0] == "game" ? Scenes.Game : Scenes.Skins);
                    Engine.Flush();
                    Engine.Frames(25);
                    return Show();
                case "swipe":
                    return Swipe(new Vector3(Number(w[1]), Number(w[2]), 0));
                case "wait":
                    // Seconds become a frame count: "wait 1" gives 1 / 0.02 = 50 frames, while
                    // "wait 0.03" gives 1.5, which Math.Round takes to the even 2. A zero or
                    // negative time runs no frame.
                    Engine.Frames((int)Math.Round(Number(w[1]) / Engine.FrameSeconds));
                    return null;
                case "hit":
                    return Contact(ball, "no ball in flight", Pick(Boxes(), w[1]), "no such box", (ball, box) =>
                    {
                        // A trigger box takes the ball only as a trigger; a solid box and the ball
                        // each get OnCollisionEnter2D naming the other, as a two-body collision
                        // reaches both.
                        if (box.GetComponent<BoxCollider2D>().isTrigger)
                        {
                            box.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
                            return;
                        }
                        box.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
                        ball.SendMessage("OnCollisionEnter2D", new Collision2D(box));
                    });
                case "catch":
                    return Contact(ball, "no ball in flight", Pick(Bonuses(), w[1]), "no such bonus", (ball, bonus) => bonus.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>()));
                case "land":
                    float x = Number(w[1]);
                    // x is read before Contact, so a bad number fails even with no ball. Every
                    // flying ball, not only the first, is placed at x on the bar's top and told it
                    // hit the bar; the ball argument only proves one is in flight.
                    return Contact(ball, "no ball in flight", Bottom(), "no bottom bar here", (_, bottom) => Flying().ForEach(b =>
                    {
                        b.transform.position = new Vector3(x, BottomBoundScript.topY, 0);
                        b.SendMessage("OnCollisionEnter2D", new Collision2D(bottom));
                    }));
                case "cross":
                    // The dead line is the receiver here: it hears the numbered box's collider
                    // entering it.
                    return Contact(GameObject.Find("DeadLine"), "no dead line here", Pick(Boxes(), w[1]), "no such box", (deadLine, box) => deadLine.SendMessage("OnTriggerEnter2D", box.GetComponent<Collider2D>()));
                case "drop":
                    // The bonus is the receiver, and the bottom bar's collider is what enters it.
                    return Contact(Bottom(), "no bottom bar here", Pick(Bonuses(), w[1]), "no such bonus", (bottom, bonus) => bonus.SendMessage("OnTriggerEnter2D", bottom.GetComponent<Collider2D>()));
                case "tap":
                    // Only an active object with a Button counts, so buttons made hidden (shake,
                    // speed) or sitting in an inactive panel can't be tapped until shown; with
                    // duplicate names the first in object order wins.
                    GameObject button = Engine.Objects.FirstOrDefault(o => o.name == w[1] && o.activeInHierarchy && o.GetComponent<Button>() != null);
                    if (button == null)
                    {
                        return "no button '" + w[1] + "' on the screen";
                    }
                    // Calls the listeners directly; no touch goes through Input, so SwipeScript
                    // never sees a tap.
                    button.GetComponent<Button>().onClick.Invoke();
                    return null;
                case "background":
                    if (w[1] != "on" && w[1] != "off")
                    {
                        return Help;
                    }
                    // "on" tells every live script the application went to the background, "off"
                    // that it came back.
                    Engine.ApplicationPause(w[1] == "on");
                    return null;
                case "show":
                    return Show();
                default:
                    // A bare "quit" never gets here, since Program stops on it before calling Run.
                    return Help;
            }
        }

        static string Swipe(Vector3 screenPoint)
        {
            // A launch is judged by canStart falling from true to false across the swipe; with no
            // Ballz object couldStart is false and the second check is never evaluated.
            bool couldStart = Ballz.instance != null && Ballz.instance.canStart;
            // Press and release at the same screen point, each with its own frame, because a frame
            // ends by clearing the down and up flags; SwipeScript aims on the press and launches
            // on the release only if the point lies above the main ball.
            Input.Touch(screenPoint, true);
            Engine.Step();
            Input.Touch(screenPoint, false);
            Engine.Step();
            return couldStart && !Ballz.instance.canStart ? "launched; " + Status() : "nothing launched; " + Status();
        }

        static string Contact(GameObject from, string noFrom, GameObject to, string noTo, Action<GameObject, GameObject> send)
        {
            // from is checked first, so when both are missing only noFrom is reported.
            if (from == null || to == null)
            {
                return from == null ? noFrom : noTo;
            }
            send(from, to);
            return null;
        }

        static GameObject Pick(List<GameObject> list, string number)
        {
            // Numbers count from 1: "hit 1" gives the first box, while 0 or a number past the end
            // gives null, which Contact reports; a non-number or an overflow throws to Run.
            int n = int.Parse(number);
            return n >= 1 && n <= list.Count ? list[n - 1] : null;
        }

        /// <summary>
        /// The invariant culture keeps "." as the decimal point whatever the machine's locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static GameObject Bottom() => GameObject.Find("BottomBound");

        public static List<GameObject> Boxes() => With<BoxScript>().ToList();

        public static List<GameObject> Bonuses() => With<BonusScript>().ToList();

        /// <summary>
        /// BallMain is the resting ball that aims; every other live ball counts as in flight.
        /// </summary>
        public static List<GameObject> Flying() => With<BallScript>().Where(o => o.name != "BallMain").ToList();

        static IEnumerable<GameObject> With<T>() =>
            Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<T>() != null);

        static string Hex(Color c) => GameController.ColorTypeConverter.ToRGBHex(c);

        static string Status()
        {
            // Round exists only in the game scene, so elsewhere the round part is left out.
            var round = GameObject.Find("Round");
            return $"scene {Engine.Scene}" + (round == null ? "" : $" · round {round.GetComponent<Text>().text}")
                + $" · boxes {Boxes().Count} · bonuses {Bonuses().Count} · flying balls {Flying().Count} · time scale {Time.timeScale}";
        }

        public static string Show()
        {
            var s = new StringBuilder();
            var gi = GameController.control.gi;
            // Scenes other than Game and Skins are built empty, hence the third name.
            string name = Engine.Scene == Scenes.Game ? "game" : Engine.Scene == Scenes.Skins ? "skins" : "no script of this code";
            s.AppendLine($"scene {Engine.Scene} ({name}) · time scale {Time.timeScale} · sound {(gi.soundOn ? "on" : "off")} · total score {gi.totalScore} · best score {gi.bestScore} · skin {gi.currentSkin}");
            // Each box's Health text is left out here and printed with its box below.
            foreach (var o in With<Text>().Where(o => o.name != "Health"))
            {
                s.AppendLine($"{o.name}: {o.GetComponent<Text>().text} ({Hex(o.GetComponent<Text>().color)})");
            }
            // Images that carry a Button are left out; buttons are listed by name at the end.
            foreach (var o in With<Image>().Where(o => o.GetComponent<Button>() == null))
            {
                s.AppendLine($"{o.name}: {Hex(o.GetComponent<Image>().color)}, filled {o.GetComponent<Image>().fillAmount:0.###}");
            }
            GameObject ball = GameObject.Find("BallMain");
            if (ball != null)
            {
                s.AppendLine($"main ball at {ball.transform.position} ({Hex(ball.GetComponent<SpriteRenderer>().material.color)})");
            }
            LineRenderer line = GameObject.Find("LineGroup")?.GetComponent<LineRenderer>();
            // A disabled line means no aim is held, or the finger is at or below the main ball.
            if (line != null && line.enabled)
            {
                s.AppendLine($"aim line {line.positions[0]} to {line.positions[1]} ({Hex(line.startColor)})");
            }
            var boxes = Boxes();
            for (int i = 0; i < boxes.Count; i++)
            {
                var box = boxes[i];
                // GetChild(0).GetChild(0) is the Canvas/Health path Scenes builds for each box, so
                // a box with another first child breaks this line; a trigger collider marks a box
                // past the dead line.
                s.AppendLine($"box {i + 1}: {box.transform.GetChild(0).GetChild(0).GetComponent<Text>().text} at {box.transform.position} ({Hex(box.GetComponent<SpriteRenderer>().material.color)})"
                    + (box.GetComponent<BoxCollider2D>().isTrigger ? " past the dead line" : ""));
            }
            var bonuses = Bonuses();
            for (int i = 0; i < bonuses.Count; i++)
            {
                s.AppendLine($"bonus {i + 1}: {bonuses[i].GetComponent<SpriteRenderer>().sprite.name} at {bonuses[i].transform.position}");
            }
            var flying = Flying();
            for (int i = 0; i < flying.Count; i++)
            {
                s.AppendLine($"flying ball {i + 1} at {flying[i].transform.position} ({Hex(flying[i].GetComponent<SpriteRenderer>().material.color)})");
            }
            s.AppendLine("buttons: " + string.Join(", ", With<Button>().Select(o => o.name)));
            // Append rather than AppendLine, so the reply ends without a newline; Program's
            // WriteLine supplies it.
            s.Append("panels: " + string.Join(", ", Engine.Objects.Where(o => o.name.EndsWith("Panel") && o.activeInHierarchy).Select(o => o.name)));
            return s.ToString();
        }
    }
}
