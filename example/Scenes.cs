/*
 * Installs a builder that the engine calls with a scene index when a load takes effect, and builds
 * the Game or Skins scene from code. Build makes the four controller objects that both scenes
 * share, then the scene's own objects, collecting every root made active in roots. Only after all
 * fields are wired are those roots activated, in the order they were made. Any other scene index
 * gets an empty scene. Every object here is made through Obj, and the names given are the ones
 * Commands finds things by.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Builds a scene's objects as the editor scene holds them: inactive while they are made and
    // wired, then activated in order, so every Awake sees a whole scene. Blank placeholders stand for
    // art and sound.
    public static class Scenes
    {
        /// <summary>
        /// Build ignores any other index, so loading scene 2, for example, leaves only the objects
        /// kept across loads.
        /// </summary>
        public const int Game = 1, Skins = 4;
        /// <summary>
        /// Filled by Obj during one Build and activated at its end; a root made with active false
        /// never enters it, so it stays hidden until game code shows it.
        /// </summary>
        static List<GameObject> roots;

        public static void Install()
        {
            Engine.SceneBuilder = Build;
        }

        static void Build(int index)
        {
            if (index != Game && index != Skins)
            {
                return;
            }
            // Obj adds to this list, so it must exist before the first Obj call.
            roots = new List<GameObject>();
            // These are made on every load; a controller that keeps one copy across scenes
            // destroys the second in its Awake, as AppoDealController does.
            Obj("GameController").AddComponent<GameController>();
            GameObject sound = Obj("SoundController");
            sound.AddComponent<AudioSource>();
            sound.AddComponent<SoundController>().clickSound = new AudioClip("click");
            Obj("AppoDealController").AddComponent<AppoDealController>();
            Obj("SkinsController").AddComponent<SkinsController>();
            if (index == Game)
            {
                BuildGame();
            }
            else
            {
                BuildSkins();
            }
            // Activating the roots is what runs Awake, so every reference set above is in place by
            // then, whatever order the components were added in.
            roots.ForEach(r => r.SetActive(true));
        }

        static void BuildGame()
        {
            GameObject cam = Obj("Main Camera");
            // The MainCamera tag is what Camera.main looks up; SwipeScript turns screen points
            // into world points through it.
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            // An orthographic size of 400 shows 400 world units above and below the camera's
            // centre.
            cam.AddComponent<Camera>().orthographicSize = 400;

            GameObject particles = Obj("Particles");
            particles.AddComponent<ParticleSystem>();
            particles.AddComponent<ParticleSystemRenderer>();

            GameObject bottom = Obj("BottomBound");
            bottom.AddComponent<LineRenderer>();
            bottom.AddComponent<BoxCollider2D>();
            bottom.AddComponent<BottomBoundScript>();
            // DeadLine hangs under BottomBound; Commands finds it by name for "cross".
            Obj("DeadLine", bottom).AddComponent<DeadLineScript>();

            GameObject boxGroup = Obj("BoxGroup");
            // The template box is an inactive child, so it never wakes and never counts among
            // Commands' boxes; BoxesManager receives it below as boxMain.
            GameObject box = Obj("Box", boxGroup, false);
            box.tag = "Box";
            box.AddComponent<SpriteRenderer>().sprite = new Sprite("box", 2, 2);
            box.AddComponent<BoxCollider2D>();
            // Box/Canvas/Health, the first child of the first child, is the path Commands.Show
            // reads each box's number from.
            Obj("Health", Obj("Canvas", box)).AddComponent<Text>();
            box.AddComponent<BoxScript>().hitSound = new AudioClip("box hit");
            // bottomBound and particles are assigned after AddComponent yet before any Awake,
            // since BoxGroup is still inactive.
            BoxGroupScript boxGroupScript = boxGroup.AddComponent<BoxGroupScript>();
            boxGroupScript.bottomBound = bottom;
            boxGroupScript.particles = particles;

            GameObject bonusGroup = Obj("BonusGroup");
            // Like the box, this is an inactive template handed to BonusManager; its trigger
            // collider is what "catch" and "drop" send OnTriggerEnter2D to.
            GameObject bonus = Obj("Bonus", bonusGroup, false);
            bonus.AddComponent<SpriteRenderer>().sprite = new Sprite("ring", 1, 1);
            bonus.AddComponent<Rigidbody2D>();
            bonus.AddComponent<BoxCollider2D>().isTrigger = true;
            BonusScript bonusScript = bonus.AddComponent<BonusScript>();
            bonusScript.circle = new Sprite("circle", 1, 1);
            bonusScript.hitSound = new AudioClip("bonus hit");
            bonusGroup.AddComponent<BonusGroupScript>();

            // The name BallMain is relied on: Commands.Flying leaves it out of the flying balls,
            // and Show finds it by that name.
            GameObject ball = Obj("BallMain", Obj("BallGroup"));
            ball.tag = "Ball";
            ball.transform.localPosition = new Vector3(0, 10, 0);
            ball.AddComponent<SpriteRenderer>().sprite = new Sprite("ball", 20, 20);
            ball.AddComponent<Rigidbody2D>();
            ball.AddComponent<CircleCollider2D>();
            ball.AddComponent<BallScript>();

            GameObject count = Obj("BallsCount");
            Obj("CountText", count).AddComponent<Text>();
            count.AddComponent<BallsCountScript>();

            GameObject lines = Obj("LineGroup");
            lines.AddComponent<LineRenderer>();
            lines.AddComponent<SwipeScript>();

            GameObject skills = Obj("Skills");
            SkillsButtons skillsButtons = skills.AddComponent<SkillsButtons>();
            // The click handlers read SkillsButtons.instance when clicked, not the component made
            // here.
            skillsButtons.shakeBut = Button("shake", skills, () => SkillsButtons.instance.Shake());
            skillsButtons.doubleSpeedBut = Button("speed", skills, () => SkillsButtons.instance.DoubleSpeed());
            // Both skill buttons start hidden and, being children, stay inactive when Skills is
            // activated, so "tap shake" fails until the game shows them.
            skillsButtons.shakeBut.SetActive(false);
            skillsButtons.doubleSpeedBut.SetActive(false);
            skillsButtons.shakeSound = new AudioClip("shake");
            skillsButtons.speedSound = new AudioClip("speed");

            // The continue panel is an inactive root, left out of the activation; its watch button
            // and Timer image wake only when it is shown.
            GameObject continuePanel = Obj("ContinuePanel", null, false);
            Button("watch", continuePanel, () => ContinueManager.manager.WatchVideo());
            GameObject continueManager = Obj("ContinueManager");
            continueManager.AddComponent<AudioSource>();
            // ContinueManager's timer is the Timer image inside that hidden panel.
            continueManager.AddComponent<ContinueManager>().timer = Obj("Timer", continuePanel).AddComponent<Image>();

            GameObject ballz = Obj("Ballz");
            Ballz ballzScript = ballz.AddComponent<Ballz>();
            ballzScript.continuePanel = continuePanel;
            ballzScript.pausePanel = Obj("PausePanel", null, false);
            ballzScript.tutorialPanel = Obj("TutorialPanel", null, false);
            // StrikeText is hidden like the panels, with its text already set.
            ballzScript.strikeText = Obj("StrikeText", null, false);
            ballzScript.strikeText.AddComponent<Text>().text = "STRIKE";
            ballzScript.fps = Obj("Fps").AddComponent<Text>();
            ballzScript.strike_sound = new AudioClip("strike");
            GameObject round = Obj("Round");
            round.AddComponent<Text>();
            round.AddComponent<LevelController>();
            // Toggles the pause, then shows or hides the pause panel to match
            // Ballz.instance.paused.
            Button("pause", null, () =>
            {
                Ballz.instance.TogglePause();
                ballzScript.pausePanel.SetActive(Ballz.instance.paused);
            });
            Button("sound", null, () => GameController.control.SwitchSound());
            // The managers share the Ballz object and get the objects made above: the main ball,
            // the ball counter, the box template and the bonus template.
            BallsManager ballsManager = ballz.AddComponent<BallsManager>();
            ballsManager.ballMainObject = ball;
            ballsManager.ballCountObject = count;
            ballz.AddComponent<BoxesManager>().boxMain = box;
            ballz.AddComponent<BonusManager>().bonusMain = bonus;
            ballz.AddComponent<RoundManager>();
        }

        static void BuildSkins()
        {
            GameObject canvas = Obj("UISkins");
            UISkins ui = canvas.AddComponent<UISkins>();
            ui.totalText = Obj("Total", canvas).AddComponent<Text>();
            ui.needScoreText = Obj("NeedScore", canvas).AddComponent<Text>();
            ui.selectedSkin = Obj("SelectedSkin", canvas);
            ui.selectedSkin.AddComponent<Image>();
            // leftImage and rightImage hold the prev and next buttons' objects.
            ui.leftImage = Button("prev", canvas, () => ui.PrevSkin());
            ui.rightImage = Button("next", canvas, () => ui.NextSkin());
            ui.selectBut = Button("select", canvas, () => ui.SelectSkin());
            // SelectText sits under the select button, so it shows and hides with it.
            ui.selectText = Obj("SelectText", ui.selectBut).AddComponent<Text>();
            ui.selectText.text = "SELECT";
        }

        // A root is made inactive and activated with the scene; a child follows its parent.
        static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent == null)
            {
                go.SetActive(false);
                if (active)
                {
                    roots.Add(go);
                }
            }
            else
            {
                go.transform.SetParent(parent.transform);
                // A child keeps its own active flag; one made with active false stays hidden even
                // after its root is activated, as the templates do.
                go.SetActive(active);
            }
            return go;
        }

        static GameObject Button(string name, GameObject parent, Action onClick)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<Image>();
            // The Image lets Show tell buttons from plain images; "tap" invokes this listener.
            go.AddComponent<Button>().onClick.AddListener(onClick);
            return go;
        }
    }
}
