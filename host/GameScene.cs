using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that Unity would load, laid out in code with every inspector reference the scripts read,
/// and what a player does to it: press a button, let time pass, look at the screen. The host and the
/// tests start from it.
/// </summary>
public class GameScene
{
    public GameScene()
    {
        Engine.Reset();
        var camera = New("Main Camera", null, 0, 10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Prefabs sit under a hidden holder: only their copies take part in the game.
        var prefabs = New("Prefabs", null);
        prefabs.SetActive(false);

        var world = New("MainGameObj", null);
        var sky = New("Sky", world, 0, 10);
        var road = New("Road", world, 0, 10);
        road.AddComponent<Renderer>();
        road.AddComponent<RoadMove>().speed = 0.5f;
        var gun = New("Gun", world);
        var canonsInAction = Enumerable.Range(0, 4).Select(i => New("Cannon" + i, gun)).ToArray();
        var gunRotate = gun.AddComponent<GunRotate>();
        var bullet = New("Bullet", prefabs);
        bullet.tag = "bullettag";
        bullet.AddComponent<MoveBullet>().bulletspeed = 15;
        Box(bullet, 0.2f, 0.4f, false);
        gun.AddComponent<Shoot>().bullet = bullet;

        var brokenBottle = New("BrokenBottle", prefabs);
        foreach (float x in new[] { -0.3f, 0.3f })
        {
            var shard = New("Shard", brokenBottle, x, 0);
            shard.AddComponent<Rigidbody>();
            Box(shard, 0.3f, 0.3f, false);
            shard.AddComponent<Destroyer>();
            var explosion = brokenBottle.AddComponent<ExplosionEffect>();
            explosion.Shatters = shard;
            explosion.ExplosionPos = brokenBottle;
            explosion.ExplosionForce = 20;
            explosion.ExplosionRadius = 10;
        }
        GameObject Bottle(string name, string tag)
        {
            var bottle = New(name, prefabs);
            bottle.AddComponent<BottleMove>().BrokenBottle = brokenBottle;
            Box(New("Neck", bottle, 0, 0.8f), 0.3f, 0.4f, true).gameObject.tag = tag ?? "Neck";
            Box(New("Body", bottle), 0.6f, 1, true).gameObject.tag = tag ?? "Body";
            return bottle;
        }
        var spawner = New("BottleSpawner", null, -11, 20).AddComponent<BottleSpawner>();
        spawner.Bottles = new[] { Bottle("GreenBottle", null), Bottle("BrownBottle", null), Bottle("BlueBottle", null) };
        spawner.BombBottle = Bottle("BombBottle", "Bomb");
        spawner.SodaBottle = Bottle("SodaBottle", "Soda");
        spawner.BombCount = 3;
        spawner.SodaBottleCount = 5;
        // Walls just outside the play area (x -12..12, y -3..22), apart from each other.
        foreach (var (x, y, width, height) in new[] { (-13f, 10f, 2f, 30f), (13f, 10f, 2f, 30f), (0f, 23f, 23.9f, 2f), (0f, -4f, 23.9f, 2f) })
            Box(New("Wall", null, x, y), width, height, true).gameObject.AddComponent<BoundaryDestroy>();

        var data = New("GameDataController", null).AddComponent<GameDataController>();
        // Level 1 is Normal and level 2 OnRoad, on the road background; then the others in turn.
        var directions = new[] { 0, 4, 1, 2, 3, 5 };
        data.levelConfigs = Enumerable.Range(0, 12).Select(i => new LevelConfig
        {
            BottleTypes = new[] { 0, 1, 2 },
            MaxBullets = 10 + i,
            BottlesToHit = 3 + i / 2,
            Rankings = new[] { 4 + i / 2, 6 + i / 2, 10 + i },
            BottleDirection = (LevelConfig.BottleMovement)directions[i % 6],
            BottleSpeed = 2 + i * 0.25f,
            BGIndex = directions[i % 6] == 4 ? 1 : 0
        }).ToArray();
        data.CanonConfig = new CanonConfig { NoOfDiamonds = new[] { 0, 50, 150, 250 } };
        data.ScoreToIncrease = 10;
        data.Soda_ScoreToIncrease = 20;
        data.DiamondToIncre_Soda = 5;
        data.Allbgs = new[] { sky, road };
        data.CanonsInAction = canonsInAction;

        var canvas = New("Canvas", null);
        var ui = New("UIController", null).AddComponent<UIController>();
        ui.MainCanvas = canvas.AddComponent<Canvas>();
        ui.bottleSpawner = spawner;
        ui.gunRotate = gunRotate;
        ui.MainGameObj = world;
        ui.PauseBG = Sprite("Pause");
        ui.ResumeBG = Sprite("Resume");
        ui.MuteImage = Sprite("Mute");
        ui.UnmuteImage = Sprite("Unmute");

        ui.MainMenu = New("MainMenu", canvas);
        ui.Diamonds_Header = NewText("Diamonds_Header", ui.MainMenu);
        ui.SoundImage = NewImage("SoundButton", ui.MainMenu, ui.UnmuteImage);

        ui.LevelSelect = New("LevelSelect", canvas);
        var levelSelection = New("LevelSelectionManager", null).AddComponent<LevelSelectionManager>();
        levelSelection.AllLevelButtons = new LevelButton[12];
        for (int i = 0; i < 12; i++)
        {
            // The LevelButton sits on the button itself, so a locked level's hidden button can't be pressed.
            var slot = New("Level" + (i + 1), ui.LevelSelect);
            var levelButton = New("LevelButton" + (i + 1), slot).AddComponent<LevelButton>();
            levelButton.MainButt = levelButton.gameObject;
            levelButton.LockImage = New("Lock", slot);
            levelButton.Medals = new[] { "Gold", "Silver", "Bronze" }.Select(m => New(m, levelButton.gameObject)).ToArray();
            levelSelection.AllLevelButtons[i] = levelButton;
        }

        ui.CanonSelect = New("CanonSelect", canvas);
        ui.Canons = Enumerable.Range(0, 4).Select(i => New("CannonPreview" + i, ui.CanonSelect)).ToArray();
        ui.Butt_Play = New("Butt_Play", ui.CanonSelect);
        ui.Butt_Buy = New("Butt_Buy", ui.CanonSelect);
        ui.Txt_Diamonds = NewText("Txt_Diamonds", ui.Butt_Buy);
        ui.img_Loc = New("img_Loc", ui.CanonSelect);
        ui.Diamonds_CannonSelection = NewText("Diamonds_CannonSelection", ui.CanonSelect);

        ui.Controls = New("Controls", canvas);
        foreach (string control in new[] { "LeftButton", "RightButton", "FireButton" })
            New(control, ui.Controls);
        ui.GameHeader = New("GameHeader", canvas);
        ui.CurLelNum = NewText("CurLelNum", ui.GameHeader);
        ui.CurrScore = NewText("CurrScore", ui.GameHeader);
        ui.Lives = Enumerable.Range(1, 3).Select(i => New("Life" + i, ui.GameHeader)).ToArray();
        ui.BottlesToHit = NewText("BottlesToHit", ui.GameHeader);
        ui.NoofHits = NewText("NoofHits", ui.GameHeader);
        ui.TotBullets = NewText("TotBullets", ui.GameHeader);
        ui.CurrBullets = NewText("CurrBullets", ui.GameHeader);
        ui.Diamonds_GamePlay = NewText("Diamonds_GamePlay", ui.GameHeader);
        ui.PauseResumeImage = NewImage("PauseButton", ui.GameHeader, ui.PauseBG);
        ui.PauseResume = New("PausePanel", canvas);

        ui.LevelSucces = New("LevelSucces", canvas);
        ui.CurLelNum1 = NewText("CurLelNum1", ui.LevelSucces);
        ui.Score = NewText("Score", ui.LevelSucces);
        ui.Best_Score = NewText("Best_Score", ui.LevelSucces);
        ui.MedalsInUI = new[] { "GoldMedal", "SilverMedal", "BronzeMedal" }.Select(m => New(m, ui.LevelSucces)).ToArray();
        ui.LevelFail = New("LevelFail", canvas);
        ui.CurLelNum2 = NewText("CurLelNum2", ui.LevelFail);
        ui.Score_fail = NewText("Score_fail", ui.LevelFail);
        ui.Best_Score_fail = NewText("Best_Score_fail", ui.LevelFail);
        ui.Help = New("Help", canvas);
        ui.DiamondsAchievedPopup = New("DiamondsAchievedPopup", canvas);
        ui.OKWatchVideoPopup = New("OKWatchVideoPopup", canvas);
        ui.NoAdsAvailable = New("NoAdsAvailable", canvas);
        // The main menu shows first.
        foreach (var panel in new[] { world, ui.LevelSelect, ui.CanonSelect, ui.Controls, ui.GameHeader, ui.PauseResume, ui.LevelSucces,
            ui.LevelFail, ui.Help, ui.DiamondsAchievedPopup, ui.OKWatchVideoPopup, ui.NoAdsAvailable })
            panel.SetActive(false);

        var audio = New("AudioManager", null);
        var audioManager = audio.AddComponent<AudioManager>();
        audioManager.audioSource = audio.AddComponent<AudioSource>();
        audioManager.FireClip = new AudioClip { name = "Fire" };
        audioManager.BottleCrackClips = new[] { new AudioClip { name = "NeckCrack" }, new AudioClip { name = "BodyCrack" } };
        audioManager.BombBlastClip = new AudioClip { name = "BombBlast" };
        New("GoogleMobileAdsHandler", null).AddComponent<GoogleMobileAdsHandler>();
        New("uiManager", null).AddComponent<uiManager>();

        // So that each script runs somewhere: a gun that points at the pointer, a UI marker over it,
        // and an object that drifts and turns.
        var pointerGun = New("PointerGun", null, 0, 2);
        pointerGun.AddComponent<New_Gunrotate>();
        var marker = New("Marker", canvas);
        var follower = marker.AddComponent<Test_2>();
        follower.myOwner = pointerGun.transform;
        follower.myRect = marker.AddComponent<RectTransform>();
        New("Spinner", null, 0, 5).AddComponent<TestRotate>();
    }

    static GameObject New(string name, GameObject parent, float x = 0, float y = 0)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    static Text NewText(string name, GameObject parent) { return New(name, parent).AddComponent<Text>(); }

    static Image NewImage(string name, GameObject parent, Sprite sprite)
    {
        var image = New(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    static Sprite Sprite(string name) { return new Sprite { name = name }; }

    static BoxCollider Box(GameObject obj, float width, float height, bool trigger)
    {
        var box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A button press: calls the public method, with its argument if it takes one, on a component of
    /// the named active object. Says so and returns false when there is no such object or method.
    /// </summary>
    public bool Press(string objectName, string methodName, object argument = null)
    {
        GameObject obj = GameObject.Find(objectName);
        if (obj == null)
        {
            Console.WriteLine("No active object " + objectName);
            return false;
        }
        object[] args = argument == null ? new object[0] : new[] { argument };
        foreach (Component component in obj.GetComponents<Component>())
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
            if (method != null && method.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a.GetType())))
            {
                method.Invoke(component, args);
                return true;
            }
        }
        Console.WriteLine("No method " + methodName + (argument == null ? "" : "(" + argument.GetType().Name + ")") + " on " + objectName);
        return false;
    }

    /// <summary>
    /// Lets time pass in frames of 0.02 s.
    /// </summary>
    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            Engine.RunFrame(0.02f);
    }

    /// <summary>
    /// Prints the screen: every active object, indented by depth, with its position, its angles, its
    /// text, its sprite and its texture offset.
    /// </summary>
    public void Show()
    {
        Console.WriteLine("time " + Time.time.ToString("F2") + ", time scale " + Time.timeScale);
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
            Show(root.transform, 0);
    }

    static void Show(Transform transform, int depth)
    {
        if (!transform.gameObject.activeSelf)
            return;
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        Renderer renderer = transform.GetComponent<Renderer>();
        Vector3 angles = transform.eulerAngles;
        Console.WriteLine(new string(' ', depth * 2) + transform.gameObject.name + " " + transform.position
            + (angles.x == 0 && angles.y == 0 && angles.z == 0 ? "" : " angles " + angles) + (text ? " text \"" + text.text + "\"" : "") + (image ? " sprite " + image.sprite.name : "")
            + (renderer ? " offset " + renderer.material.mainTextureOffset : ""));
        for (int i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i), depth + 1);
    }
}
