/*
 * Drives the game through Game.Run with the same text commands as standard input, then checks
 * scene objects, saved prefs and the console lines that sounds, links and prints produce. Most
 * tests build a new Game, which resets the static engine, prefs and input, so one test can call
 * Menu or Level several times to start over. Console output goes into one writer that Run clears
 * before each batch, so each Run returns only what that batch printed. Lookups go by name through
 * Game.Find, so they see only scene objects, never prefabs, and the first match in creation order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests share one run and go one at a time.
public class GameTests
{
    /// <summary>
    /// The four main-menu panels. A test checks that a click leaves exactly one of them shown.
    /// </summary>
    static readonly string[] Panels = { "Star_panel", "Setting_Panel", "About_panel", "Shop_panel" };
    readonly StringWriter output = new StringWriter();
    Game game;

    /// <summary>
    /// Console.SetOut is process-wide, so anything printed while a test runs lands in this writer.
    /// </summary>
    public GameTests() { Console.SetOut(output); }

    string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var c in commands)
            game.Run(c);
        return output.ToString();
    }

    void Start(bool mobile, params string[] commands)
    {
        game = new Game(mobile);
        Run(commands);
    }

    /// <summary>
    /// Given prefs are applied first and StartGame is set to 1, which the first test shows skips
    /// the intro. One frame then wakes and starts the menu.
    /// </summary>
    void Menu(params string[] prefs) => Start(false, prefs.Append("pref StartGame 1").Append("frames 1").ToArray());

    void Level(bool mobile = false, params string[] prefs)
    {
        // After "click Play", a scene change requested during the click takes effect at the end of
        // the next frame. The second frame then wakes, starts and updates the level.
        Start(mobile, prefs.Append("pref StartGame 1").ToArray());
        Run("frames 1", "click Play", "frames 2");
    }

    /// <summary>
    /// Holds the button for 75 frames (1.5 s) with Mouse Y at 3.2, then releases it for one frame.
    /// </summary>
    string Throw() => Run("mouse down", "mouse y 3.2", "frames 75", "mouse up", "frames 1");

    string Hit()
    {
        string said = Throw();
        // Steps up to 100 more frames until the score leaves 0, however long the flight takes.
        // said gathers every line printed along the way.
        for (int i = 0; i < 100 && Get<GameManger>("GameManger").Score == 0; i++)
            said += Run("frames 1");
        return said;
    }

    static T Get<T>(string name) => Game.Find(name).GetComponent<T>();
    static bool Shown(string name) => Game.Find(name).activeInHierarchy;
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    static string Picture(string name) => Get<Image>(name).sprite.name;
    static int Count(string name) => Engine.sceneObjects.Count(o => o.name == name);

    /// <summary>
    /// The direction of the velocity in degrees from the x axis: a velocity of (1, 1) gives 45.
    /// </summary>
    static double Aim(GameObject weapon)
    {
        var v = weapon.GetComponent<Rigidbody2D>().velocity;
        return Math.Atan2(v.y, v.x) * 180 / Math.PI;
    }

    [Fact]
    public void MainMenuShowsTheIntroFor10SecondsOnlyWhenStartGameIs0()
    {
        // 490 frames are 9.8 s and 20 more make 10.2 s, so the switch from video to menu must fall
        // between them.
        Start(false, "frames 490");
        Assert.True(Shown("VideoPanel"));
        Assert.False(Shown("Star_panel") || Shown("Current_Imgae"));
        Run("frames 20");
        Assert.True(Shown("Star_panel") && Shown("Current_Imgae"));
        Assert.False(Shown("VideoPanel"));

        Menu();
        Assert.True(Shown("Star_panel"));
        Assert.False(Shown("VideoPanel"));
    }

    [Fact]
    public void EachMenuButtonShowsItsPanelAloneWithTheClick()
    {
        foreach (var (button, panel) in new[] { ("Settings", "Setting_Panel"), ("Shop", "Shop_panel"), ("About", "About_panel") })
        {
            Menu();
            Assert.Contains("sound: click", Run("click " + button));
            // Panels.Where(Shown) lists the active panels in array order, so a single-element
            // match means the clicked panel is shown and Star_panel is hidden.
            Assert.Equal(new[] { panel }, Panels.Where(Shown));
        }
    }

    [Fact]
    public void SoundAndMusicFlipBetween0And1AndLeaveOtherValues()
    {
        Menu();
        Run("click Settings");
        Assert.Equal("on", Picture("Sound"));
        foreach (var toggle in new[] { "Sound", "Music" })
        {
            Run("click " + toggle);
            Assert.Equal((1, "off"), (Pref(toggle), Picture(toggle)));
            Run("click " + toggle);
            Assert.Equal((0, "on"), (Pref(toggle), Picture(toggle)));
        }
        // With Sound set to 2, neither 0 nor 1, a click changes neither the pref nor the "on"
        // picture.
        Run("pref Sound 2", "click Sound");
        Assert.Equal((2, "on"), (Pref("Sound"), Picture("Sound")));
    }

    [Fact]
    public void AboutLinkOpensItsUrl()
    {
        Menu();
        Assert.Contains("open url: https://example.com/about", Run("click About", "click Link"));
    }

    [Fact]
    public void ShopSeedsPricesOnceBrowsesWithinTheListAndSwitchesLists()
    {
        Menu();
        Run("click Shop", "frames 1");
        // The first visit to the shop stores the Axe's price of 100 and sets FirstTime to 1.
        Assert.Equal((100, 1), (Pref("Axe"), Pref("FirstTime")));
        Run("click Preview", "frames 1", "click Next", "frames 1");
        Assert.Equal("Axe", Picture("IteamImage"));
        // Two more Nexts from the Axe stay on it, the last weapon, and one Preview returns to the
        // Knife. Browsing stops at the ends rather than wrapping.
        Run("click Next", "click Next", "frames 1", "click Preview", "frames 1");
        Assert.Equal("Knife", Picture("IteamImage"));
        Run("click Worlds", "frames 1");
        Assert.Equal("City", Picture("IteamImage"));
        Run("click Others", "click Next", "frames 1");
        Assert.Equal("Coins_Megnatis", Picture("IteamImage"));

        // With FirstTime already 1 and the Axe priced 0, the Axe must offer Use instead of Buy.
        Menu("pref FirstTime 1", "pref Axe 0");
        Run("click Shop", "frames 1", "click Next", "frames 1");
        Assert.True(Shown("Use"));
        Assert.False(Shown("Buy"));
    }

    [Fact]
    public void BuyNeedsMoreMoneyThanThePrice()
    {
        // 150 buys the Axe and leaves 50, but exactly 100 does not buy it, so Money stays at 100
        // and Buy stays shown.
        foreach (var (money, left) in new[] { (150, 50), (100, 100) })
        {
            Menu("pref Money " + money);
            Run("click Shop", "frames 1", "click Next", "frames 1", "click Buy", "frames 1");
            Assert.Equal(left, Pref("Money"));
            Assert.Equal(money > 100, Shown("Use"));
            Assert.Equal(money <= 100, Shown("Buy"));
        }
    }

    [Fact]
    public void UseSavesTheChoiceAndTheGameShowsIt()
    {
        Menu("pref FirstTime 1", "pref Axe 0", "pref Desert 0");
        Run("click Shop", "frames 1", "click Next", "frames 1", "click Use", "frames 1");
        Assert.Equal(1, Pref("CurrentWep"));
        Assert.False(Get<Button>("Use").interactable);
        Run("click Worlds", "frames 1", "click Use", "frames 1");
        Assert.Equal(1, Pref("CurrentWorld"));
        Assert.False(Get<Button>("Use").interactable);

        // The level built after Play must show the saved Axe and Desert, and a throw must produce
        // exactly one Axe copy.
        Run("click Back", "click Play", "frames 2");
        Assert.Equal("Axe hand", Get<SpriteRenderer>("Hand").sprite.name);
        Assert.Equal("Desert", Get<MeshRenderer>("Background").material.mainTexture.name);
        Throw();
        Assert.Equal(1, Count("Axe"));
    }

    [Fact]
    public void MouseChargesAimsAndThrowsAlongTheAim()
    {
        Level();
        Run("mouse down", "mouse y 3.2", "frames 75");
        // Fill is the charge over its maximum: after 75 frames, 10.5 of 20 gives 0.525, and the
        // thrown speed is checked to be the same 10.5.
        Assert.Equal(10.5f / 20f, Get<Image>("ForceArrow").fillAmount, 3);
        Assert.Contains("!!", Run("mouse up", "frames 1"));
        var knife = Game.Find("Knife");
        // After 1.5 s at Mouse Y 3.2, the throw leaves at about 28.8 degrees.
        Assert.Equal(28.8, Aim(knife), 1);
        Assert.Equal(10.5f, Vector3.Distance(knife.GetComponent<Rigidbody2D>().velocity, default), 2);
        Assert.Equal(0f, Get<Image>("ForceArrow").fillAmount);

        Run("mouse down", "mouse y 100", "frames 200");
        // A large Mouse Y held for 4 s stops the hand at 85 degrees and the fill at 1.
        Assert.Equal(85f, Game.Find("Hand").transform.eulerAngles.z);
        Assert.Equal(1f, Get<Image>("ForceArrow").fillAmount);

        Level();
        Run("mouse down", "mouse y -1", "frames 50");
        // A negative Mouse Y turns the hand below zero; eulerAngles wraps -6 to 354.
        Assert.Equal(354f, Game.Find("Hand").transform.eulerAngles.z, 3);
    }

    [Fact]
    public void TouchChargesAimsAndThrowsOnLift()
    {
        Level(true);
        // A touch moved 2400 units over 75 frames gives a fill of 1.05 / 2, so touch uses its own
        // scale.
        Run("touch 2400", "frames 75");
        Assert.Equal(1.05f / 2f, Get<Image>("ForceArrow").fillAmount, 3);
        Assert.Contains("!!", Run("touch end", "frames 1"));
        Assert.Equal(28.8, Aim(Game.Find("Knife")), 1);
        Run("frames 10");
        Assert.Equal(0f, Get<Image>("ForceArrow").fillAmount);
    }

    [Fact]
    public void WeaponSpinsAndGoesBelowMinY()
    {
        Level();
        Throw();
        var knife = Game.Find("Knife");
        float angle = knife.transform.eulerAngles.z;
        Run("frames 1");
        // One frame turns the thrown weapon 10 degrees, the RotSpeed the level sets.
        Assert.Equal(angle + 10f, knife.transform.eulerAngles.z, 3);
        // Dropped well below the point where objects are removed, so the next frame takes it out.
        knife.transform.position = new Vector3(0f, -7f, 0f);
        Run("frames 1");
        Assert.Null(Game.Find("Knife"));
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(1, 1)]
    public void HitScoresMakesCoinsAnimatesAndSendsTheCarOff(int setting, int coins)
    {
        // The same number sets both prefs: 0 expects two coins and the hit sound, 1 expects one
        // coin and silence.
        Level(false, "pref 2xCoins " + setting, "pref Sound " + setting);
        string said = Hit();
        Assert.Equal(100, Get<GameManger>("GameManger").Score);
        Assert.Equal(coins, Count("Coin"));
        Assert.Null(Game.Find("Knife"));
        Assert.Equal(setting == 0, said.Contains("sound: hit"));
        Assert.InRange(Get<CuperCar>("CuperCar").TargetPostion.x, 14f, 22f);
        // After 11 more frames the Hit flag is on and one effect exists. Three frames later the
        // flag is off, and 20 after that the effect is gone.
        Run("frames 11");
        Assert.True(Get<Animator>("Cuper").bools["Hit"]);
        Assert.Equal(1, Count("HitEffect"));
        Run("frames 3");
        Assert.False(Get<Animator>("Cuper").bools["Hit"]);
        Run("frames 20");
        Assert.Equal(0, Count("HitEffect"));
        Run("frames 100");
        // After 100 further frames (2 s) the car has moved right past x 13.
        Assert.True(Game.Find("CuperCar").transform.position.x > 13f);
    }

    [Fact]
    public void CoinsPayAtSlahWithTheMagnetOrDriftUntilAWeaponHitsThem()
    {
        Level();
        string said = Hit();
        // Waits up to 100 frames while both coins still exist, so the first payout is caught.
        for (int i = 0; i < 100 && Count("Coin") == 2; i++)
            said += Run("frames 1");
        Assert.Contains(Engine.sceneObjects, o => o.GetComponent<AudioSource>()?.clip?.name == "coin");
        // Each of the two coins prints "sound: coin" once, and together they add 100 to Money and
        // leave no coins behind.
        Assert.Equal(2, Regex.Matches(said + Run("frames 100"), "sound: coin").Count);
        Assert.Equal((100, 0), (Pref("Money"), Count("Coin")));

        // With Coins_Megnatis set, the coins neither pay nor disappear on their own. A weapon copy
        // placed on a coin must then set its GoToSlah.
        Level(false, "pref Coins_Megnatis 1");
        Hit();
        Run("frames 100");
        Assert.Equal((0, 2), (Pref("Money"), Count("Coin")));
        var coin = Game.Find("Coin");
        // The copy is active, so it wakes at once, and the next frame's physics finds it
        // overlapping the coin.
        UnityEngine.Object.Instantiate(Get<ControllWep>("Hand").WEP, coin.transform.position, Quaternion.identity);
        Run("frames 1");
        Assert.True(coin.GetComponent<CoinScript>().GoToSlah);
    }

    [Fact]
    public void ClockRunsOutToTheEndPanelAndKeepsABeatenHighScore()
    {
        Level(false, "pref HighScore 100", "pref Music 1");
        Assert.Null(Get<AudioSource>("MusicSource").clip);
        // With D at 1 and S at 10, 5 s shows "1 : 5" and 11 s shows "0 : 59".
        Run("frames 250");
        Assert.Equal("1 : 5", Get<Text>("TimeText").text);
        Run("frames 300");
        Assert.Equal("0 : 59", Get<Text>("TimeText").text);
        var gm = Get<GameManger>("GameManger");
        // Dropping S to 0.5 lets 30 frames (0.6 s) run the clock out.
        gm.S = 0.5f;
        gm.Score = 100;
        string said = Run("frames 30");
        Assert.True(Shown("EndPanel"));
        Assert.False(Shown("TimePanel") || Shown("ScorePanel") || Shown("MoneyPanel") || Shown("HighScoreImage"));
        Assert.Equal("100", Get<Text>("FinalScore").text);
        // A score equal to HighScore keeps the pref at 100 and leaves HighScoreImage hidden, so
        // only a higher score counts.
        Assert.Equal(100, Pref("HighScore"));
        Assert.Single(Regex.Matches(said, "sound: game over"));

        // The new Game reset HighScore to 0, so a score of 300 beats it and shows HighScoreImage.
        Level();
        Assert.NotNull(Get<AudioSource>("MusicSource").clip);
        gm = Get<GameManger>("GameManger");
        (gm.D, gm.S, gm.Score) = (0, 0.01f, 300);
        Run("frames 2");
        Assert.Equal(300, Pref("HighScore"));
        Assert.True(Shown("HighScoreImage"));
        Assert.Null(Get<AudioSource>("MusicSource").clip);
    }

    [Fact]
    public void PlayAgainRestartsTheGameAndMainMenuSkipsTheIntro()
    {
        Level();
        var gm = Get<GameManger>("GameManger");
        (gm.D, gm.S) = (0, 0.01f);
        // PlayAgain must rebuild the level, so the manager found afterwards is a different object.
        Run("frames 1", "click PlayAgain", "frames 2");
        Assert.NotSame(gm, Get<GameManger>("GameManger"));
        Assert.False(Shown("EndPanel"));

        gm = Get<GameManger>("GameManger");
        (gm.D, gm.S) = (0, 0.01f);
        // StartGame is cleared before going back, and MainMenu must set it to 1 again so the menu
        // skips the intro.
        Run("pref StartGame 0", "frames 1", "click MainMenu", "frames 2");
        Assert.Equal(1, Pref("StartGame"));
        Assert.True(Shown("Star_panel"));
        Assert.False(Shown("VideoPanel"));
    }

    [Fact]
    public void BackgroundScrollsSpawnsOneSuccessorAndRemovesAPassedTile()
    {
        Level();
        var tile = Game.Find("Background");
        float x = tile.transform.position.x;
        Run("frames 10");
        // Ten frames (0.2 s) move the tile one unit, which is 5 units a second.
        Assert.Equal(x - 1f, tile.transform.position.x, 3);
        var tiles = Engine.sceneObjects.Where(o => o.name == "Background").ToArray();
        Assert.Equal(2, tiles.Length);
        // One successor appears 300 units to the right, using the first world's texture.
        Assert.Equal(300f, tiles[1].transform.position.x - tile.transform.position.x, 3);
        Assert.Equal("City", tiles[1].GetComponent<MeshRenderer>().material.mainTexture.name);
        // After 1660 frames the tile has moved 166 units and still exists. After 1860 frames (186
        // units) only the successor remains.
        Run("frames 1650");
        Assert.Contains(tile, Engine.sceneObjects);
        Run("frames 200");
        Assert.Equal(new[] { tiles[1] }, Engine.sceneObjects.Where(o => o.name == "Background"));
    }

    [Fact]
    public void CameraZoomsWithTheCarsDistanceAndCentresBetweenThem()
    {
        Level();
        // Lifting the car to y 4 gives the midpoint a y that is not 0 to check.
        Game.Find("CuperCar").transform.position = new Vector3(11f, 4f, 0f);
        Run("frames 1");
        Vector3 a = Game.Find("Slah").transform.position, b = Game.Find("CuperCar").transform.position;
        var camera = Game.Find("Camera");
        // orthographicSize is the distance times ViewOffset 0.5, x is the midpoint, y is the
        // midpoint times 0.075, and z keeps the offset's -10.
        Assert.Equal(Vector3.Distance(a, b) * 0.5f, camera.GetComponent<Camera>().orthographicSize, 3);
        Assert.Equal((a.x + b.x) / 2, camera.transform.position.x, 3);
        Assert.Equal((a.y + b.y) / 2 * 0.075f, camera.transform.position.y, 3);
        Assert.Equal(-10f, camera.transform.position.z);
    }

    [Fact]
    public void LoadPriceReadsTheSavedPrice()
    {
        // Reset without a Game leaves no scene built, so the scene list starts empty.
        Engine.Reset();
        PlayerPrefs.SetInt("Axe", 100);
        var item = new Iteam { Name = "Axe" };
        new GameObject("Prices").AddComponent<loadPrice>().GetPrice(item);
        Assert.Equal(100, item.CurrentPrice);
    }

    [Fact]
    public void AutoDestroyRemovesOnlyAtOrBelowMinY()
    {
        Engine.Reset();
        var above = new GameObject("above");
        above.AddComponent<AutoDestroy>();
        above.transform.position = new Vector3(0f, -6.3f, 0f);
        var at = new GameObject("at");
        at.AddComponent<AutoDestroy>();
        at.transform.position = new Vector3(0f, -6.4f, 0f);
        // One step wakes and updates both objects. Only the one at -6.4 is removed, so the limit
        // is at or below -6.4.
        Engine.Step(0.02f);
        Assert.Equal(new[] { above }, Engine.sceneObjects);
    }
}
