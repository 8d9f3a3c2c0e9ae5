// The host's part that Unity's scenes play: builds scene 0 (main menu) and scene 1 (game) out of
// the classes of src/. Art and sound are blank placeholders, named objects with no files.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public partial class Game
{
    /// <summary>
    /// Items, Hands and WEPONES are all built from this array in its order, so one index names the
    /// same weapon in each of them.
    /// </summary>
    static readonly (string name, int price)[] Weapons = { ("Knife", 0), ("Axe", 100) };
    /// <summary>
    /// BackgroundManger.maps is built from this array in the same order, so an index names the same
    /// world for the shop and the level.
    /// </summary>
    static readonly (string name, int price)[] Worlds = { ("City", 0), ("Desert", 200) };
    static readonly (string name, int price)[] Others = { ("2xCoins", 300), ("Coins_Megnatis", 400) };

    /// <summary>
    /// Scene 0's builder, run by Engine.Load. Objects are created in the order below, which is the
    /// order in which Find and "click" search them and Update runs.
    /// </summary>
    void MainMenu()
    {
        var menu = Make("MainMenu");
        var m = menu.AddComponent<MainMenuManger>();
        // This clip is what prints as "sound: click" when a menu button plays it.
        menu.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
        m.offImage = new Sprite { name = "off" };
        m.OnImage = new Sprite { name = "on" };
        m.Current_Imgae = Make("Current_Imgae");
        // Panel creates each panel inactive, so every panel starts hidden and any child button
        // cannot be clicked until something activates that panel.
        m.VideoPanel = Panel("VideoPanel");

        m.Star_panel = Panel("Star_panel");
        // Play, Settings, Shop and About are children of Star_panel, so they can only be clicked
        // while Star_panel is active.
        Button("Play", m.Star_panel, m.Play);
        Button("Settings", m.Star_panel, m.Open_Setting);
        Button("Shop", m.Star_panel, m.Open_Shop);
        Button("About", m.Star_panel, m.Open_About);

        m.Setting_Panel = Panel("Setting_Panel");
        // Sound and Music also carry an Image, because their "on" or "off" sprite is the state the
        // tests read.
        m.Sound = Button("Sound", m.Setting_Panel, m.CheckButtonsSOUND);
        m.Sound.AddComponent<Image>();
        m.Music = Button("Music", m.Setting_Panel, m.CheckButtonsMusic);
        m.Music.AddComponent<Image>();
        // Every panel has its own "Back". The click command picks the one whose panel is shown.
        Button("Back", m.Setting_Panel, m.Open_Start);

        m.About_panel = Panel("About_panel");
        // The OpenUrl component is added before the Button, so the Button's onClick can point at
        // its Open_Url.
        var link = Make("Link", m.About_panel).AddComponent<OpenUrl>();
        link.Url = "https://example.com/about";
        link.gameObject.AddComponent<Button>().onClick = link.Open_Url;
        Button("Back", m.About_panel, m.Open_Start);

        m.Shop_panel = Panel("Shop_panel");
        // Shop sits on the panel itself, so its Start and Update run only while Shop_panel is
        // active.
        var shop = m.Shop_panel.AddComponent<Shop>();
        shop.moneyText = Make("MoneyText", m.Shop_panel).AddComponent<Text>();
        shop.IteamImage = Make("IteamImage", m.Shop_panel).AddComponent<Image>();
        shop.BuyButton = Button("Buy", m.Shop_panel, shop.BuyIt);
        shop.UseButton = Button("Use", m.Shop_panel, shop.useThisIteam);
        Button("Next", m.Shop_panel, shop.NextOneIteam);
        Button("Preview", m.Shop_panel, shop.PreviewOneIteam);
        Button("Weapons", m.Shop_panel, shop.Select_WEP_Iteams);
        Button("Worlds", m.Shop_panel, shop.Select_World_Iteams);
        Button("Others", m.Shop_panel, shop.Select_other_Iteams);
        Button("Back", m.Shop_panel, m.Open_Start);
        shop.Wep_Iteams = Items(Weapons);
        shop.world_Iteams = Items(Worlds);
        shop.other_Iteams = Items(Others);
    }

    /// <summary>
    /// Scene 1's builder. The objects are wired together here, with no files loaded.
    /// </summary>
    void Level()
    {
        var manager = Make("GameManger");
        // The tag lets scripts find the manager through FindGameObjectWithTag, which returns only
        // an active object.
        manager.tag = "Manger";
        var gm = manager.AddComponent<GameManger>();
        // The tests lower D and S to make the clock run out early.
        gm.D = 1;
        gm.S = 10;
        gm.TimePanel = Make("TimePanel");
        gm.TimeText = Make("TimeText", gm.TimePanel).AddComponent<Text>();
        gm.ScorePanel = Make("ScorePanel");
        gm.ScoreText = Make("ScoreText", gm.ScorePanel).AddComponent<Text>();
        gm.MoneyPanel = Make("MoneyPanel");
        gm.MoneyText = Make("MoneyText", gm.MoneyPanel).AddComponent<Text>();
        gm.EndPanel = Make("EndPanel");
        gm.BacukGroundOfpanel = gm.EndPanel.AddComponent<Image>();
        gm.FinalScorce = Make("FinalScore", gm.EndPanel).AddComponent<Text>();
        gm.HighScoreImage = Make("HighScoreImage", gm.EndPanel);
        // Starts hidden. The tests expect it to appear only when the score beats the saved
        // HighScore.
        gm.HighScoreImage.SetActive(false);
        Button("PlayAgain", gm.EndPanel, gm.PlayAgainButton);
        Button("MainMenu", gm.EndPanel, gm.Go_To_MainMenu);
        gm.gameOverSound = new AudioClip { name = "game over" };
        gm.AS_Sound = Make("SoundSource", manager).AddComponent<AudioSource>();
        gm.AS_Music = Make("MusicSource", manager).AddComponent<AudioSource>();
        gm.AS_Music.clip = new AudioClip { name = "music" };

        var slah = Make("Slah", null, 0f, 0f);
        slah.tag = "Slah";
        // Hand is a child one unit above Slah. InstatiotPos at world (1, 1) becomes local (1, 0)
        // under Hand, so it swings round the hand as the hand turns.
        var hand = Make("Hand", slah, 0f, 1f);
        hand.AddComponent<SpriteRenderer>();
        var wep = hand.AddComponent<ControllWep>();
        wep.mobileControle = mobile;
        wep.InstatiotPos = Make("InstatiotPos", hand, 1f, 1f).transform;
        wep.forceArrow = Make("ForceArrow").AddComponent<Image>();
        // Sprite names such as "Knife hand" and "Axe hand" follow the Weapons order, so index 1 is
        // the Axe.
        wep.Hands = Weapons.Select(w => new Sprite { name = w.name + " hand" }).ToArray();
        // Each weapon is a prefab outside the scene, so only thrown copies appear. That is why a
        // test can count "Axe" objects.
        wep.WEPONES = Weapons.Select(w => Weapon(w.name)).ToArray();

        // The car starts 11 units right of Slah with speed 4. Cuper rides one unit above it as a
        // child.
        var car = Make("CuperCar", null, 11f, 0f);
        car.AddComponent<CuperCar>().speed = 4f;
        var cuper = Make("Cuper", car, 11f, 1f);
        cuper.AddComponent<Animator>();
        cuper.AddComponent<AudioSource>();
        // This is a 2×2 box against the weapon's 1×1 box, so a hit registers when the centres are
        // less than 1.5 apart on both axes. The weapon's Rigidbody2D is what makes the pair count.
        cuper.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        var cs = cuper.AddComponent<cuperScript>();
        cs.cuperCar_Object = car;
        // After a hit, the tests expect the car's target x to fall within this range.
        cs.MinMaxDistans = new Vector2(14f, 22f);
        cs.anfgarSound = new AudioClip { name = "hit" };
        cs.Effect_Offset = new Vector3(0f, 1f, 0f);
        // Coin and HitEffect are prefabs, so none of them exist until cuperScript copies them.
        cs.Coin = Engine.Prefab("Coin");
        cs.Coin.AddComponent<AudioSource>();
        cs.Coin.AddComponent<BoxCollider2D>();
        var coin = cs.Coin.AddComponent<CoinScript>();
        coin.G = 2f;
        coin.rightSpeed = 0.02f;
        coin.CoinSound = new AudioClip { name = "coin" };
        cs.Effect = Engine.Prefab("HitEffect");
        cs.Effect.AddComponent<AtoDestroy>().DestroyTime = 0.5f;

        var tile = Make("Background", null, 0f, 0f);
        tile.AddComponent<MeshRenderer>();
        // One texture per world, in Worlds order, named after the world.
        tile.AddComponent<BackgroundManger>().maps = Worlds.Select(w => new Texture { name = w.name }).ToArray();

        var camera = Make("Camera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        // ViewOffset is the factor between the two cars' distance and the camera's
        // orthographicSize that the camera test checks.
        follow.Car1 = slah.transform;
        follow.Car2 = car.transform;
        follow.ViewOffset = 0.5f;
        follow.offset = new Vector3(0f, 0f, -10f);
    }

    /// <summary>
    /// Builds one weapon prefab with the tag "wep", a spinning WepForce, a Rigidbody2D for gravity
    /// and velocity, and a 1×1 box for hits.
    /// </summary>
    static GameObject Weapon(string name)
    {
        var prefab = Engine.Prefab(name);
        prefab.tag = "wep";
        var force = prefab.AddComponent<WepForce>();
        force.RotSpeed = 10f;
        // Rotit is a private [SerializeField], which a scene sets as Unity's loader does.
        typeof(WepForce).GetField("Rotit", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(force, true);
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<BoxCollider2D>();
        return prefab;
    }

    /// <summary>
    /// Each photo sprite takes the item's name, which the shop shows on IteamImage.
    /// </summary>
    static Iteam[] Items((string name, int price)[] list) =>
        list.Select(i => new Iteam { Name = i.name, price = i.price, photo = new Sprite { name = i.name } }).ToArray();

    /// <summary>
    /// The position is set after the parent, so x and y are world coordinates, converted through
    /// the parent's position and angle.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// A panel stays inactive, with all its children inactive in the hierarchy, until something
    /// calls SetActive(true) on it.
    /// </summary>
    static GameObject Panel(string name)
    {
        var panel = Make(name);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Two buttons with the same name under different panels are both kept; "click" picks the first
    /// one that is active and interactable.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        var go = Make(name, parent);
        go.AddComponent<Button>().onClick = onClick;
        return go;
    }
}
