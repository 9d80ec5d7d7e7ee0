/*
 * Drives the game from text commands: Main calls Boot once, then hands each standard-input line to
 * Run until input ends or Application.quitting sets quit. Boot must come first, because Host.Start
 * builds scene 0 from the builders that Scenes.Register has just given it. Run advances time
 * through Host.Frame for wait, tap and tap2. For click, drag and up it calls the UI handlers
 * directly and runs no frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Plays the Unity player's part: starts afresh at scene 0 on a 1920x1080 screen and runs
    /// frames of 1/30 s only when a command read from standard input asks for time.
    /// </summary>
    public static class Program
    {
        public const float FrameTime = 1 / 30f;
        private const string Help = "commands: wait S, tap X Y, tap NAME, tap2 ..., click NAME, drag NAME X Y, up NAME, screen W H, show";
        /// <summary>
        /// Both the input loop and a running wait check this flag, so a quit in the middle of a
        /// wait skips the frames that are left.
        /// </summary>
        public static bool quit;

        public static void Main()
        {
            Boot();
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Run(line);
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                {
                    // A word that is not a number, or a command that is missing words, prints the
                    // help and reading goes on; any other exception ends Main.
                    Console.WriteLine(Help);
                }
            }
        }

        public static void Boot()
        {
            quit = false;
            // Unsubscribing first keeps a single subscription when Boot runs more than once.
            Application.quitting -= Quit;
            Application.quitting += Quit;
            Scenes.Register();
            // The size is reset before the scene is built, because the canvas is placed at half
            // the screen size when it is made.
            Screen.SetResolution(1920, 1080, true);
            Host.Start();
        }

        private static void Quit() { quit = true; }

        /// <summary>
        /// Carries out one command: wait, tap, tap2, click, drag, up, screen or show.
        /// </summary>
        public static void Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            GameObject named = words.Length > 1 ? GameObject.Find(words[1]) : null;
            switch (words[0])
            {
                case "wait":
                    // Seconds become a rounded count of frames: wait 1 gives 1 / (1/30) = 30
                    // frames and wait 0.1 gives 3, while zero or a negative number gives none.
                    for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 0 && !quit; frames--)
                    {
                        Host.Frame(FrameTime);
                    }
                    return;
                case "tap":
                case "tap2":
                    if (words.Length == 2 && !named) break;
                    Vector2 point = words.Length > 2 ? new Vector2(Number(words[1]), Number(words[2]))
                        : ((Camera)UnityEngine.Object.FindObjectOfType(typeof(Camera))).WorldToScreenPoint(named.transform.position);
                    // The touch exists for this one frame only, because Host.Frame clears
                    // Input.touches at its end; tap2 marks it as a double tap.
                    Host.Frame(FrameTime, new Touch { position = point, tapCount = words[0] == "tap" ? 1 : 2 });
                    return;
                case "screen":
                    Screen.SetResolution((int)Number(words[1]), (int)Number(words[2]), true);
                    return;
                case "show":
                    foreach (Transform item in UnityEngine.Object.FindObjectsOfType<Transform>()) Console.WriteLine(Describe(item));
                    return;
                case "click":
                case "drag":
                case "up":
                    break;
                default:
                    Console.WriteLine(Help);
                    return;
            }
            if (!named)
            {
                Console.WriteLine("no active object " + (words.Length > 1 ? words[1] : ""));
                return;
            }
            PointerEventData pointer = new PointerEventData { position = named.transform.position };
            pointer.pointerCurrentRaycast.gameObject = named;
            if (words[0] == "click")
            {
                // Walks from the object up through its parents and calls only the first click
                // handler it finds, so naming a button's label still clicks the button; if there
                // is no handler, nothing happens.
                for (Transform item = named.transform; item != null; item = item.parent)
                {
                    IPointerClickHandler handler = item.GetComponent<IPointerClickHandler>();
                    if (handler == null) continue;
                    handler.OnPointerClick(pointer);
                    return;
                }
            }
            else if (words[0] == "drag")
            {
                // Only the named object's own drag handler runs, with the pointer at X, Y; Stick
                // turns that point into an offset from its centre.
                pointer.position = new Vector2(Number(words[2]), Number(words[3]));
                named.GetComponent<IDragHandler>()?.OnDrag(pointer);
            }
            else
            {
                named.GetComponent<IPointerUpHandler>()?.OnPointerUp(pointer);
            }
        }

        private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        /// <summary>
        /// The object's name, its position and size, and the text, fill or value of its UI part.
        /// </summary>
        private static string Describe(Transform item)
        {
            RectTransform rect = (RectTransform)item;
            // Ui leaves the width at 0 unless one is given, and such objects print no size;
            // MoveStick prints size (300.00, 300.00).
            string line = item.name + " " + item.position + (rect.sizeDelta.x != 0 ? " size " + rect.sizeDelta : "");
            Text text = item.GetComponent<Text>();
            Image image = item.GetComponent<Image>();
            Slider slider = item.GetComponent<Slider>();
            // Only one part is printed: Text first, then the Image fill, then the Slider value,
            // with each number in invariant form.
            return line + (text != null ? " \"" + text.text + "\"" : image != null ? " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture)
                : slider != null ? " value " + slider.value.ToString(CultureInfo.InvariantCulture) : "");
        }
    }
}
