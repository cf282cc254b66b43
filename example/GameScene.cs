// Unity's part: the game's scene, made in code as Unity would load it (the scene file is Unity's), with blank placeholder art.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every object of the scene in code, wires their buttons and serialized fields, then hands
/// the roots to SceneManager.
/// </summary>
public static class GameScene
{
    // a painting's texture; the painting is centred on an 800 × 600 screen
    const int Width = 80, Height = 60;
    /// <summary>
    /// Images keep the default pivot of 0.5, 0.5, so an 80 × 60 painting placed here covers screen
    /// x 360 to 440 and y 270 to 330.
    /// </summary>
    static readonly Vector3 Centre = new Vector3(400, 300);

    // Unity's serializer sets private [SerializeField] fields too
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Every object and listener is in place before SceneManager.Load receives the roots at the
    /// end.
    /// </summary>
    public static void Load()
    {
        SceneManager.Clear();
        // Neither prefab is passed to SceneManager.Load, so they stay out of the roots and are
        // only handed as values to ParticlesBehavior and CatDetector.
        GameObject stars = Prefab("Stars"), particles = Prefab("Particles");

        // The pause menu starts inactive, and its PauseMenu gets its own object as pauseMenuUI.
        var pauseMenu = Make("PauseMenu", null, false);
        var pause = pauseMenu.AddComponent<PauseMenu>();
        pause.pauseMenuUI = pauseMenu;
        Button("Resume", pauseMenu, pause.Resume);
        Button("MainMenu", pauseMenu, pause.MainMenu);
        Button("Quit", pauseMenu, pause.OnPlayQuit);

        var menu = Make("Menu");
        Goto("Play", menu, particles, StateMachine.State.TABLEAUSELECT);
        Goto("MeetTheDevs", menu, particles, StateMachine.State.MEETTHEDEVS);
        var select = Make("TableauSelect");
        // Index picks the painting: Tableau0 is element 0 of the array given to the machine and
        // Tableau1 is element 1. ChangeStateButton passes the index on only for TABLEAU.
        Goto("Tableau0", select, particles, StateMachine.State.TABLEAU, 0);
        Goto("Tableau1", select, particles, StateMachine.State.TABLEAU, 1);
        var win = Make("Win");
        Goto("Menu", win, particles, StateMachine.State.MENU);
        var devs = Make("MeetTheDevs");
        Goto("Menu", devs, particles, StateMachine.State.MENU);

        // Each tuple gives a cat's name, the lower-left corner of its square in painting pixels,
        // and whether it is special. Tableau0 hides two cats and Tableau1 hides one.
        var tableaux = new[] {
            Tableau("Tableau0", stars, pause, ("Chat0", 10, 10, false), ("ChatSpecial", 50, 30, true)),
            Tableau("Tableau1", stars, pause, ("Chat1", 30, 20, false)),
        };

        var cat = Make("Cat");
        // MenuBar sits under Cat, and its rabbitModel holds the CatModel added to Cat.
        var bar = Make("MenuBar", cat).AddComponent<MenuBar>();
        bar.rabbitModel = cat.AddComponent<CatModel>();
        // Both submenus start inactive and, centred on their pivot, cover screen x 650 to 750 and
        // y 150 to 450.
        bar.actionsSub = Sub("ActionsSub", bar.gameObject);
        bar.itemsSub = Sub("ItemsSub", bar.gameObject);
        bar.itemsContent = Make("ItemsContent", bar.itemsSub.gameObject).transform;
        var actions = bar.actionsSub.gameObject;
        bar.foodButton = Button("Food", actions, bar.OnClickFood);
        bar.candyButton = Button("Candy", actions, bar.SelectCandy);
        bar.consumablesButton = Button("Consumables", actions, bar.SelectConsumable);
        bar.alarmButton = Button("Alarm", actions, bar.OnClickAlarm);
        bar.sellButton = Button("Sell", actions, bar.OnClickSell);
        bar.hutchButton = Button("Hutch", actions, bar.OnClickHutch);
        // Sleep has two listeners, called in the order added: OnClickSleep, then Back.
        bar.sleepButton = Button("Sleep", actions, bar.OnClickSleep, bar.Back);
        Button("Actions", bar.gameObject, bar.Back);

        var game = Make("Game");
        var machine = game.AddComponent<StateMachine>();
        // These are private fields filled by reflection. A name that matches no field makes
        // GetField return null and SetValue throw.
        Set(machine, "Menu", menu);
        Set(machine, "Win", win);
        Set(machine, "Tableaux", tableaux);
        Set(machine, "TableauSelect", select);
        Set(machine, "MeetTheDevs", devs);
        Set(machine, "Cat", cat);

        SceneManager.Load(game, menu, select, win, devs, tableaux[0], tableaux[1], pauseMenu, cat);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<HasLifeTime>();
        return go;
    }

    /// <summary>
    /// Adds the actions to onClick in array order and returns the object, which MenuBar keeps in
    /// its button fields.
    /// </summary>
    static GameObject Button(string name, GameObject parent, params UnityAction[] calls)
    {
        var go = Make(name, parent);
        var button = go.AddComponent<Button>();
        foreach (var call in calls) button.onClick.AddListener(call);
        return go;
    }

    // a menu button: a click sound, particles, then the screen that it names
    static void Goto(string name, GameObject parent, GameObject particles, StateMachine.State state, int index = 0)
    {
        var change = Make(name, parent).AddComponent<ChangeStateButton>();
        Set(change, "state", state);
        Set(change, "index", index);
        var click = Sound(change.gameObject, "Clic");
        var effect = change.gameObject.AddComponent<ParticlesBehavior>();
        Set(effect, "Particles", particles);
        var button = change.gameObject.AddComponent<Button>();
        // All three listeners hang on one Button, so a single click runs them in the order they
        // are added.
        button.onClick.AddListener(click.OnClickPlaySound);
        button.onClick.AddListener(effect.OnBtnClicked);
        button.onClick.AddListener(change.OnClick);
    }

    static PlaySound Sound(GameObject go, params string[] clips)
    {
        // The AudioSource goes on the same object, and each name becomes a placeholder clip in a
        // List.
        var sound = go.AddComponent<PlaySound>();
        Set(sound, "source", go.AddComponent<AudioSource>());
        Set(sound, "clips", clips.Select(Clip).ToList());
        return sound;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static RectTransform Sub(string name, GameObject parent)
    {
        // The cast holds because every GameObject here gets a RectTransform as its transform.
        var sub = (RectTransform)Make(name, parent, false).transform;
        sub.position = new Vector3(700, 300);
        sub.sizeDelta = new Vector2(100, 300);
        return sub;
    }

    // a painting: its decor, its cats (each hidden, a 10 × 10 opaque square at x, y of the painting) and its pause button
    static GameObject Tableau(string name, GameObject stars, PauseMenu pause, params (string name, int x, int y, bool special)[] chats)
    {
        var tableau = Make(name);
        // The decor's rectangle spans the whole painting, so all 80 × 60 pixels are opaque.
        var decor = Picture(Make("Decor", tableau), 0, 0, Width, Height);
        var cats = new List<GameObject>();
        foreach (var chat in chats)
        {
            // Each cat starts inactive; the list of cats becomes CatDetector's objectToActivate.
            var cat = Make(chat.name, tableau, false);
            // The square is white in the texture and tinted black by the Image color. For example,
            // ChatSpecial at 50, 30 fills pixels 50 to 59 by 30 to 39.
            Picture(cat, chat.x, chat.y, 10, 10).color = Color.black;
            var sound = Sound(cat, "Miaou", "Mrrr");
            if (chat.special)
            {
                sound.isSpecial = true;
                sound.SpecialColor = new Color(1, 0.8f, 0);
                sound.Speciallip = Clip("MiaouSpecial");
            }
            cats.Add(cat);
        }
        var state = tableau.AddComponent<StateTableau>();
        // StateTableau switches to WIN when its found count equals this, so Tableau0 needs 2 cats
        // found and Tableau1 needs 1.
        Set(state, "nbChats", chats.Length);
        var detector = tableau.AddComponent<CatDetector>();
        Set(detector, "Decor", decor);
        Set(detector, "Stars", stars);
        Set(detector, "Tableau", state);
        detector.objectToActivate = cats;

        var pauseButton = Make("Pause", tableau);
        pauseButton.AddComponent<Image>();
        // A short press pauses, and a long press goes straight to the main menu.
        var press = pauseButton.AddComponent<ButtonLongPress>();
        press.onClick.AddListener(pause.Pause);
        press.onLongPress.AddListener(pause.MainMenu);
        return tableau;
    }

    // blank art the size of the painting: transparent but for one opaque rectangle
    static Image Picture(GameObject go, int x, int y, int width, int height)
    {
        // The texture is always the painting's size, whatever the rectangle, so every layer lines
        // up at Centre. Pixels not set keep the default Color, whose alpha is 0.
        var texture = new Texture2D(Width, Height);
        // No clipping is done: x + width must stay within 80 and y + height within 60.
        for (int i = x; i < x + width; i++)
            for (int j = y; j < y + height; j++)
                texture.SetPixel(i, j, Color.white);
        var image = go.AddComponent<Image>();
        image.sprite = new Sprite(texture);
        image.rectTransform.position = Centre;
        image.rectTransform.sizeDelta = new Vector2(Width, Height);
        return image;
    }
}
