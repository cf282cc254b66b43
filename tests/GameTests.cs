/*
 * Tests drive the game with text commands through Program.Run and check the list of active objects
 * that Program.Active returns. The constructor sends Console output into a StringWriter, so Count
 * can find logged sounds, warnings and errors by regex. Get searches the whole scene tree through
 * SceneManager.Objects, where a parent comes before its children. Most tests chain commands
 * through Run. A few tests call behaviour methods directly, or set private fields with
 * GameScene.Set.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// the stand-in keeps one scene
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test loads the example's scene and drives it with the example's commands
public class GameTests
{
    /// <summary>
    /// gathers everything written to the console after the constructor, so Count totals matches
    /// over the whole test so far.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        System.Console.SetOut(log);
        // the singleton is cleared before loading, or the first load would count as a second state
        // machine; the first test expects no "Double singleton" until the scene is loaded a second
        // time.
        StateMachine.Instance = null;
        GameScene.Load();
    }

    static string Run(params string[] commands)
    {
        // the command is the failure message, so a rejected command names itself.
        foreach (var command in commands) Assert.True(Program.Run(command), command);
        return Program.Active();
    }

    /// <summary>
    /// the first object with that name and a T component, parents before children; First throws
    /// when none matches.
    /// </summary>
    static T Get<T>(string name) =>
        SceneManager.Objects().Where(o => o.name == name).Select(o => o.GetComponent<T>()).First(c => c != null);

    int Count(string pattern) => Regex.Matches(log.ToString(), pattern).Count;

    [Fact]
    public void Start_OpensOnTheMenu_ASecondStateMachineIsReported()
    {
        Assert.Equal("Active: Game, Menu, Play, MeetTheDevs, Cat, MenuBar, Actions", Program.Active());
        Assert.Equal(0, Count("Double singleton"));
        // loading again while an instance exists logs exactly one error.
        GameScene.Load();
        Assert.Equal(1, Count("Error: Double singleton"));
    }

    [Fact]
    public void Buttons_GoBetweenScreens()
    {
        Assert.Equal("Active: Game, TableauSelect, Tableau0, Tableau1", Run("press Play"));
        Assert.Equal("Active: Game, Tableau1, Decor, Pause", Run("press Tableau1"));
        Assert.Equal(1, StateMachine.Instance.CurrentIndex);
        Assert.StartsWith("Active: Game, Win, Menu,", Run("click 395 295"));
        Assert.StartsWith("Active: Game, MeetTheDevs, Menu,", Run("press Menu", "press MeetTheDevs"));
        Assert.Contains("Game, Menu, Play, Particles(Clone), MeetTheDevs", Run("press Menu"));
    }

    [Fact]
    public void Clicks_FindTheCats_TheLastOneWins()
    {
        // finding Chat0 turns its image white and spawns Stars at the click point, (375, 285).
        Assert.EndsWith("Chat0, Pause, Stars(Clone)", Run("press Play", "press Tableau0", "click 375 285"));
        Assert.Equal(Color.white, Get<Image>("Chat0").color);
        var stars = Get<Transform>("Stars(Clone)").position;
        Assert.Equal((375f, 285f), (stars.x, stars.y));
        Assert.Equal(1, Count(@"Sound: (Miaou|Mrrr) "));
        // the second click finds the last cat, so the game goes to Win and ChatSpecial takes the
        // colour (1, 0.8, 0).
        Assert.StartsWith("Active: Game, Win,", Run("click 415 305"));
        Assert.Equal(new Color(1, 0.8f, 0), Get<Image>("ChatSpecial").color);
    }

    [Fact]
    public void Clicks_OnATransparentSpotOrAFoundCat_FindNothing()
    {
        // the first click hits a transparent spot and the last clicks an already found cat, so
        // only the middle click logs a Yippie and a sound.
        Run("press Play", "press Tableau0", "click 365 275", "click 375 285", "click 375 285");
        Assert.Equal(1, Count("Yippie"));
        Assert.Equal(1, Count("Sound: (Miaou|Mrrr) "));
    }

    [Fact]
    public void Painting_WarnsOfACatWithoutImage()
    {
        // the object without an Image is added before the painting opens, so the warning comes
        // from opening it.
        Get<CatDetector>("Tableau0").objectToActivate.Add(new GameObject("SansImage"));
        Run("press Play", "press Tableau0");
        Assert.Equal(1, Count("Warning: Le GameObject SansImage n'a pas d'Image !"));
    }

    [Fact]
    public void Button_PlaysARandomClipAtARandomPitch()
    {
        // with pitch first set to 0, the logged pitch can only come from the button's own choice
        // between 0.9 and 1.2.
        Get<AudioSource>("Play").pitch = 0;
        Run("press Play");
        var pitch = Regex.Match(log.ToString(), @"Sound: Clic \(pitch ([0-9.]+)\)").Groups[1].Value;
        Assert.InRange(float.Parse(pitch, System.Globalization.CultureInfo.InvariantCulture), 0.9f, 1.2f);
    }

    [Fact]
    public void PlaySound_SpecialAtPitchOne_EmptyListOnlyWarns()
    {
        // the whole log is compared, so the special cat must log pitch 1.00 and the empty list
        // must log only its warning.
        Get<AudioSource>("ChatSpecial").pitch = 0;
        Get<PlaySound>("ChatSpecial").OnClickPlaySound();
        var normal = Get<PlaySound>("Chat0");
        GameScene.Set(normal, "clips", new List<AudioClip>());
        normal.OnClickPlaySound();
        Assert.Equal("Sound: MiaouSpecial (pitch 1.00)\nWarning: Aucun AudioClip dans la liste !\n", log.ToString().Replace("\r", ""));
    }

    [Fact]
    public void PauseMenu_PausesResumesGoesToTheMenuAndQuits()
    {
        Assert.EndsWith("Pause, PauseMenu, Resume, MainMenu, Quit", Run("press Play", "press Tableau0", "press Pause"));
        Assert.True(PauseMenu.gameIsPaused);
        Assert.EndsWith("Pause", Run("press Resume"));
        Assert.False(PauseMenu.gameIsPaused);
        var menu = Run("press Pause", "press MainMenu");
        Assert.StartsWith("Active: Game, Menu, Play,", menu);
        Assert.DoesNotContain("PauseMenu", menu);
        // Quit sets Application.isQuitting and logs its error once.
        Run("press Play", "press Tableau0", "press Pause", "press Quit");
        Assert.True(Application.isQuitting);
        Assert.Equal(1, Count("Error: Jeu Quitté!"));
    }

    [Fact]
    public void LongPress_FillsWithTheHold_ThenGoesToTheMenu()
    {
        Run("press Play", "press Tableau0");
        var pause = Get<ButtonLongPress>("Pause");
        var icon = Get<Image>("Pause");
        // the handlers are called with null event data. After half a second of hold the icon is
        // half filled.
        pause.OnPointerDown(null);
        Run("wait 0.5");
        Assert.Equal(0.5f, icon.fillAmount);
        // releasing early resets the fill to 1 and opens the pause menu like a plain press.
        pause.OnPointerUp(null);
        Assert.Equal(1f, icon.fillAmount);
        Assert.EndsWith("Quit", Program.Active());
        // a one second hold goes to the menu instead, leaving the fill at 1.
        Assert.StartsWith("Active: Game, Menu, Play,", Run("press Resume", "wait 1", "hold Pause 1"));
        Assert.Equal(1f, icon.fillAmount);
    }

    [Fact]
    public void LongPress_LeavingTheButtonCancelsIt()
    {
        Run("press Play", "press Tableau0");
        var pause = Get<ButtonLongPress>("Pause");
        pause.OnPointerDown(null);
        Run("wait 0.5");
        // leaving resets the fill at once, and a later release changes nothing: no pause menu
        // appears even after a further second.
        pause.OnPointerExit(null);
        Assert.Equal(1f, Get<Image>("Pause").fillAmount);
        Run("wait 1");
        pause.OnPointerUp(null);
        Assert.Equal("Active: Game, Tableau0, Decor, Pause", Program.Active());
    }

    [Fact]
    public void Effects_SpawnAndLiveTheirLifeTime()
    {
        Run("press Play");
        var particles = Get<Transform>("Particles(Clone)");
        Assert.Equal("Play", particles.parent.name);
        // the press spawns particles under the pressed button, turned -180 degrees about x.
        Assert.Equal(Quaternion.Euler(-180, 0, 0), particles.rotation);
        // the stars are still there after 2 seconds and gone one 0.0625 wait later.
        Assert.Contains("Stars(Clone)", Run("press Tableau0", "click 375 285", "wait 2"));
        Assert.DoesNotContain("Stars(Clone)", Run("wait 0.0625"));
    }

    [Fact]
    public void MenuBar_ShowsItsPanels_AndPutsTheCatToSleep()
    {
        var bar = Get<MenuBar>("MenuBar");
        // the new child of itemsContent makes Refresh show the items panel, one frame later.
        new GameObject("Item").transform.parent = bar.itemsContent;
        bar.Refresh();
        Assert.EndsWith("Cat, MenuBar, ItemsSub, ItemsContent, Actions", Run("wait 0.0625"));
        Assert.EndsWith("MenuBar, ActionsSub, Food, Candy, Consumables, Sell, Sleep, Actions", Run("press Actions"));
        // sleeping swaps Food, Candy and Consumables for Alarm; setting AWAKE with duration 0
        // brings them back.
        Assert.EndsWith("MenuBar, ActionsSub, Alarm, Sell, Sleep, Actions", Run("press Sleep"));
        Assert.Equal(CAT_STATE.SLEEP, bar.rabbitModel.State);
        bar.rabbitModel.SetState(CAT_STATE.AWAKE, 0);
        Assert.EndsWith("MenuBar, ActionsSub, Food, Candy, Consumables, Sell, Sleep, Actions", Run("press Actions"));
    }

    [Fact]
    public void MenuBar_LegendaryCatGoesToTheHutch_ClickedOnOnlyTheVisiblePanel()
    {
        var bar = Get<MenuBar>("MenuBar");
        Run("press Actions");
        bar.rabbitModel.Cat.IsLegendary = true;
        // a legendary cat shows Hutch where Sell was.
        Assert.EndsWith("Consumables, Hutch, Sleep, Actions", Run("press Actions"));
        // only points inside the visible panel count: (660, 160) does and (649, 300) does not, and
        // none counts once Play leaves the screen.
        Assert.True(bar.ClickedOn(new Vector3(660, 160)));
        Assert.False(bar.ClickedOn(new Vector3(649, 300)));
        Run("press Play");
        Assert.False(bar.ClickedOn(new Vector3(700, 300)));
    }

    [Fact]
    public void CatModel_StateLastsItsDuration()
    {
        var cat = Get<CatModel>("Cat");
        // a one second state is still SLEEP after 0.9375 seconds and AWAKE after 1.
        cat.SetState(CAT_STATE.SLEEP, 1);
        Run("wait 0.9375");
        Assert.Equal(CAT_STATE.SLEEP, cat.State);
        Run("wait 0.0625");
        Assert.Equal(CAT_STATE.AWAKE, cat.State);
    }

    [Fact]
    public void ItemUI_ShowsItsItemAndSize()
    {
        var go = new GameObject("ItemUI");
        var tile = go.AddComponent<ItemUI>();
        tile.imageIcon = go.AddComponent<Image>();
        tile.nbText = go.AddComponent<Text>();
        var item = new Item();
        var sprite = new Sprite(new Texture2D(1, 1));
        var material = new Material();
        GameScene.Set(item, "sprite", sprite);
        GameScene.Set(item, "material2D", material);
        // Init overrides the earlier Size of 5 with 1, and Refresh later writes Size 3 into the
        // text.
        tile.Size = 5;
        tile.Init(null, null, item);
        Assert.Equal((sprite, material, 1, item), (tile.imageIcon.sprite, tile.imageIcon.material, tile.Size, tile.GetItem()));
        tile.Size = 3;
        tile.Refresh();
        Assert.Equal("3", tile.nbText.text);
    }

    [Fact]
    public void ZOColor_GivesEachRepresentationOfAColour()
    {
        var red = new ZOColor(new Color32(255, 0, 0, 255));
        // pure red is hue 0 with full saturation, full value and lightness 0.5; Y is the red
        // luminance weight.
        Assert.Equal((0f, 1f, 1f, 0f, 1f, 0.5f), (red.h, red.s, red.v, red.H, red.S, red.L));
        Assert.Equal(0.2126729f, red.Y, 5);
        Assert.Equal((53.241f, 80.092f, 67.203f), (Round(red.CieL), Round(red.Ciea), Round(red.Cieb)));
        Assert.Equal(("#FF0000", new Color(1, 0, 0)), (red.ToHex(), red.GetColor()));
        // 128 becomes 80 in hex, giving #0080FF.
        Assert.Equal("#0080FF", ZOColor.ColorToHex(new Color32(0, 128, 255, 255)));
        Assert.Equal("#00FF00", ZOColor.ColorToHex(ZOColor.HexToColor("#00FF00")));
        Assert.True(red.IsClose(new ZOColor("#F01010")));
        Assert.False(red.IsClose(new ZOColor("#FF8080")));
        // white is L 100, a 0, b 0, so the Lab distance from red is sqrt(46.759² + 80.092² +
        // 67.203²) ≈ 114.53.
        Assert.Equal(114.53f, red.DistanceWith(ZOColor.white), 2);
        red.Set(Color.white);
        // after Set with a Color only the RGB part is printed; SetBlack and SetWhite also print
        // HSV and HSL.
        Assert.Equal("RGB(1 - 1 - 1)", red.ToString());
        red.SetBlack();
        Assert.Equal("RGB(0 - 0 - 0)HSV(0 - 0 - 0)HSL(0 - 0 - 0)", red.ToString());
        red.SetWhite();
        Assert.Equal("RGB(1 - 1 - 1)HSV(0 - 0 - 1)HSL(0 - 0 - 1)", red.ToString());
        // a red component of 2 is above 1, so Verify logs one warning.
        new ZOColor(2, 0, 0).Verify();
        Assert.Equal(1, Count("Warning: _r > 1.0f"));
    }

    static float Round(float f) => System.MathF.Round(f, 3);

    [Fact]
    public void ZOColor_RoundTripsBetweenRepresentations_MalformedHexIsBlack()
    {
        var colour = new ZOColor(0.2f, 0.4f, 0.6f);
        // each representation, set alone, converts back to the same RGB to three decimals.
        foreach (var back in new[] {
            new ZOColor { h = colour.h, s = colour.s, v = colour.v },
            new ZOColor { H = colour.H, S = colour.S, L = colour.L },
            new ZOColor { X = colour.X, Y = colour.Y, Z = colour.Z } })
            Assert.Equal((0.2f, 0.4f, 0.6f), (Round(back.r), Round(back.g), Round(back.b)));
        // a hex string without '#' gives black, and so does one with invalid digits, which also
        // logs an error.
        colour.Set("FF0000");
        Assert.Equal("#000000", colour.ToHex());
        Assert.Equal(Color.black, ZOColor.HexToColor("#GG0000"));
        Assert.Equal(1, Count("Error: Cannot parse hex value #GG0000"));
    }
}
