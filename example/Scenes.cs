/*
 * Register gives Host a builder for each scene under both its index and its name. It also gives
 * Host the sources that Resources.Load hands out: a bullet, a donut and one model per slime kind.
 * A builder runs whenever Host loads its scene. It makes objects through small helpers that place,
 * tag, collide and size them, then fills the scripts' public fields with what it made. Game loads
 * the sources by the same paths Register used.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the four scenes in code, as the editor's scene files would hold them. Art and sound
    /// are blank placeholders.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            // Scene 0 adds the two ad managers before the menu; going back to Menu as scene 1
            // later builds the menu alone.
            Host.Scene(0, "Start", () =>
            {
                Make("AdsManager").AddComponent<AdsManager>();
                Make("AdsetusManager").AddComponent<AdsetusManager>();
                Menu();
            });
            Host.Scene(1, "Menu", Menu);
            Host.Scene(2, "Loading", Loading);
            Host.Scene(3, "Scene", Game);

            GameObject bullet = Body("Bullet", "Bullet", 0.2f);
            bullet.AddComponent<Bullet>();
            bullet.GetComponent<Rigidbody>().useGravity = false;
            bullet.GetComponent<Collider>().isTrigger = true;
            // Host.Source takes each source out of the scene objects, so frames never run its
            // scripts and scene loads never destroy it.
            Host.Source("Bullet", bullet);
            Host.Source("Donuts", Body("Donuts", "Donuts", 0.5f).AddComponent<Donut>().gameObject);
            for (int i = 0; i < 6; i++)
            {
                // Casting the index gives the kind's name, so the paths run from BlueModel to
                // DangerModel, the same strings that Game loads.
                string model = (СoncreteSlime)i + "Model";
                Host.Source(model, Body(model, "Slime", 1).AddComponent<Slime>().gameObject);
            }
        }

        /// <summary>
        /// x, y and z are a world offset from the parent's position at creation: the Camera made on
        /// the Player at (0, 1, 0) with y 0.6 lands at (0, 1.6, 0), and its Target lands at (0,
        /// 1.6, 1.2).
        /// </summary>
        private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent?.transform;
            go.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, z);
            return go;
        }

        private static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
        {
            GameObject go = Make(name, null, position.x, position.y, position.z);
            go.tag = tag;
            go.AddComponent<Collider>().size = size;
            return go;
        }

        private static GameObject Body(string name, string tag, float size)
        {
            GameObject go = Box(name, tag, Vector3.zero, Vector3.one * size);
            go.AddComponent<Rigidbody>();
            return go;
        }

        /// <summary>
        /// x and y become the anchored position, and width and height become the size; both default
        /// to zero, and Describe prints no size when the width is zero.
        /// </summary>
        private static T Ui<T>(string name, GameObject parent, float x = 0, float y = 0, float width = 0, float height = 0) where T : Component, new()
        {
            GameObject go = Make(name, parent);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            return go.AddComponent<T>();
        }

        private static Text Label(string name, GameObject parent, string text)
        {
            Text label = Ui<Text>(name, parent);
            label.text = text;
            return label;
        }

        private static Button Press(string name, GameObject parent, UnityAction handler)
        {
            Button button = Ui<Button>(name, parent);
            button.onClick.AddListener(handler);
            return button;
        }

        /// <summary>
        /// Panels start inactive unless asked; Host's scene load wakes only objects that are active
        /// in the hierarchy, so a hidden panel's scripts are not woken with the rest.
        /// </summary>
        private static GameObject Panel(string name, GameObject parent, bool active = false)
        {
            GameObject panel = Ui<Image>(name, parent).gameObject;
            panel.SetActive(active);
            return panel;
        }

        /// <summary>
        /// A screen-space canvas centred on the screen, with UIResizer.
        /// </summary>
        private static GameObject Canvas()
        {
            // The position is the integer half of the screen size at build time: 1920x1080 puts
            // the canvas at (960, 540, 0); UIResizer notices any later size change.
            GameObject canvas = Make("Canvas", null, Screen.width / 2, Screen.height / 2);
            canvas.AddComponent<UIResizer>();
            return canvas;
        }

        private static void Menu()
        {
            GameObject canvas = Canvas();
            AudioSource music = Make("MusicPlayer").AddComponent<AudioSource>();
            music.clip = new AudioClip();
            // The background takes the full screen size at build time, and Menu_1 sits on it and
            // receives every menu reference below.
            Image background = Ui<Image>("Background", canvas, 0, 0, Screen.width, Screen.height);
            Menu_1 menu = background.gameObject.AddComponent<Menu_1>();
            menu.musicPlayer = music;
            menu.logo = Ui<Image>("Logo", background.gameObject);
            menu.start = Press("Start", background.gameObject, menu.StartGame);
            menu.options = Press("Options", background.gameObject, menu.Options);
            menu.quit = Press("Quit", background.gameObject, menu.Quit);
            menu.optionPanel = Ui<Image>("OptionPanel", background.gameObject);
            GameObject panel = menu.optionPanel.gameObject;
            menu.musicLevel = Ui<Slider>("MusicLevel", panel);
            menu.volumeText = Label("VolumeText", panel, "Music volume");
            menu.graphic = Ui<Toggle>("Graphic", panel);
            menu.blur = Ui<Toggle>("Blur", panel);
            menu.mute = Ui<Toggle>("Mute", panel);
        }

        private static void Loading()
        {
            GameObject canvas = Canvas();
            LoadGameScene loading = canvas.AddComponent<LoadGameScene>();
            loading.loadingText = Label("LoadingText", canvas, "Loading...");
            loading.loadBar = Ui<Slider>("LoadBar", canvas);
            loading.loadBar.maxValue = 100;
            loading.animSpeed = 0.005f;
            loading.clip = new AudioClip();
            loading.checkConnection = Ui<Image>("CheckConnection", canvas);
            loading.checkConnection.gameObject.AddComponent<Button>().onClick.AddListener(loading.DisableCheckConnect);
        }

        private static void Game()
        {
            // The object is named Manager because each SlimeCount looks up the pool by that name
            // in Start.
            SlimeManager pool = Make("Manager").AddComponent<SlimeManager>();
            // These are the sources that Register made; without Register, these loads return null.
            pool.donuts = Resources.Load<GameObject>("Donuts");
            pool.slimeArray = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                pool.slimeArray[i] = Resources.Load<GameObject>((СoncreteSlime)i + "Model");
            }

            // The ground is 60 by 60 with its top at y 0; the four walls stand on its edges at ±30
            // and are 4 high, from y -1 to 3.
            Box("Ground", "Ground", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60));
            Box("Wall", "Wall", new Vector3(30, 1, 0), new Vector3(1, 4, 60));
            Box("Wall", "Wall", new Vector3(-30, 1, 0), new Vector3(1, 4, 60));
            Box("Wall", "Wall", new Vector3(0, 1, 30), new Vector3(60, 4, 1));
            Box("Wall", "Wall", new Vector3(0, 1, -30), new Vector3(60, 4, 1));
            // Fruits sit at y 0.25, half their 0.5 size, so they rest on the ground.
            foreach (Vector3 place in new[] { new Vector3(-1.5f, 0.25f, 4), new Vector3(1.5f, 0.25f, 4), new Vector3(0, 0.25f, -4) })
            {
                GameObject fruit = Body("Fruit", "Fruit", 0.5f);
                fruit.transform.position = place;
                fruit.AddComponent<Fruit>();
            }
            // Each point spawns every 5 seconds, but SlimeCount's count is static, so the three
            // points together stop at 20 slimes, not 20 each.
            foreach (Vector3 place in new[] { new Vector3(0, 1, 14), new Vector3(14, 1, -14), new Vector3(-14, 1, -14) })
            {
                SlimeCount spawn = Make("SpawnPoint", null, place.x, place.y, place.z).AddComponent<SlimeCount>();
                spawn.delay = 5;
                spawn.maxCount = 20;
            }

            GameObject canvas = Canvas();
            UIController ui = canvas.AddComponent<UIController>();
            // Sticks sit 660 pixels to either side of the canvas centre and 300 wide; Stick treats
            // half that width, 150, as full deflection, so a drag 75 pixels right of its centre
            // gives 0.5.
            Stick move = Ui<Stick>("MoveStick", canvas, -660, -240, 300, 300);
            Stick look = Ui<Stick>("LookStick", canvas, 660, -240, 300, 300);

            // The 1 by 2 by 1 player box, centred at y 1, stands on the ground; Box adds no
            // Rigidbody, so one is added here.
            GameObject body = Box("Player", "Player", new Vector3(0, 1, 0), new Vector3(1, 2, 1));
            body.AddComponent<Rigidbody>();
            Player player = body.AddComponent<Player>();
            GameObject eye = Make("Camera", body, 0, 0.6f);
            eye.AddComponent<Camera>();
            CameraRotation view = eye.AddComponent<CameraRotation>();
            view.stick = look;
            view.rotation = 30;
            player.target = Make("Target", eye, 0, 0, 1.2f);
            player.stick = move;
            player.rotate = look;

            ui.text = Label("Clock", canvas, "3:00");
            // The chained assignments give the UI controller and the player the same Text objects,
            // so both write to one label.
            ui.countSlime = player.text = Label("SlimesText", canvas, "0");
            ui.countDunuts = player.donutsNumber = Label("DonutsText", canvas, "0");
            player.fruitText = Label("FruitsText", canvas, "0");
            player.health = Ui<Image>("Health", canvas);
            ui.dead = player.dead = Label("Dead", canvas, "You are dead").gameObject;
            ui.dead.SetActive(false);
            ui.message = Label("Message", canvas, "Tap a slime to catch it").gameObject;
            ui.message.AddComponent<Message>();
            Press("Pause", canvas, ui.Pause);

            // Inside the hidden pause panel only CommonPanel starts active, so its four buttons
            // show with it while both help panels stay hidden.
            ui.pausePanel = Panel("PausePanel", canvas);
            ui.commonPanel = Panel("CommonPanel", ui.pausePanel, true);
            Press("Continue", ui.commonPanel, ui.Continue);
            Press("Restart", ui.commonPanel, ui.Restart);
            Press("Menu", ui.commonPanel, ui.toMenu);
            Press("Help", ui.commonPanel, ui.openHelp);
            ui.helpPanel = Panel("HelpPanel", ui.pausePanel);
            Press("Next", ui.helpPanel, ui.openSecondHelpPanel);
            Press("Close", ui.helpPanel, ui.closeHelp);
            ui.secondHelpPanel = Panel("SecondHelpPanel", ui.pausePanel);
            Press("Back", ui.secondHelpPanel, ui.backToFirstHelpPanel);
            Press("Close", ui.secondHelpPanel, ui.closeHelp);

            // The end panel starts hidden, with empty result labels and its own Restart and Menu
            // buttons.
            ui.panel = Panel("EndPanel", canvas);
            ui.copySlime = Label("CopySlime", ui.panel, "");
            ui.copyDonuts = Label("CopyDonuts", ui.panel, "");
            ui.result = Label("Result", ui.panel, "");
            ui.record = Label("Record", ui.panel, "");
            Press("Restart", ui.panel, ui.Restart);
            Press("Menu", ui.panel, ui.toMenu);
        }
    }
}
