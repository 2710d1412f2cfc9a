/*
 * Builds the game's three scenes in code and registers each builder with Host under "main", "shop"
 * or "about", so loading a scene by name runs its builder. Each builder creates objects with Make,
 * adds components and then wires their public fields directly; this order works because Host runs
 * Start only inside a played frame, after the builder has returned. The main scene joins the
 * manager's score, money, service, pause and sound components, the player and its children, the
 * road, two traffic spawners and a wave spawner. Falling templates stay inactive and are shared,
 * so one explosion, wheel, parts or "+10" template serves the player, every traffic car and the
 * police. The shop lays out 17 button slots around the one premium car.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes, built in code as Unity would load them: the objects, names and tags the
/// scripts look up, and every field they read. Objects that only scroll down the road (coins,
/// power-ups, obstacles, effects) move with ParticleDustController, which returns them to the pool.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Registering a name again replaces its earlier builder, since Host keeps the builders in a
    /// dictionary by name.
    /// </summary>
    public static void Register() {
        Host.RegisterScene("main", MainScene);
        Host.RegisterScene("shop", ShopScene);
        Host.RegisterScene("about", AboutScene);
    }

    /// <summary>
    /// An object made with active false gets no Start or updates from Host until it is active in
    /// the hierarchy, because Begin and Each both check activeInHierarchy. A null parent leaves the
    /// object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true) {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        if (parent != null) {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    /// <summary>
    /// A template, inactive before its components are added; it falls down the road at speed.
    /// </summary>
    static GameObject Falling(string name, string tag = "Untagged", int speed = 12) {
        // The speed defaults to 12; the police use 16, the wood truck 6 and its wood 4.
        var go = Make(name, null, tag, false);
        go.AddComponent<ParticleDustController>().Speed = speed;
        return go;
    }

    /// <summary>
    /// Each blank is named with the base name and its index, so Blanks&lt;Sprite&gt;("car", 18)
    /// gives "car 0" to "car 17".
    /// </summary>
    static T[] Blanks<T>(string name, int count) where T : Object, new() {
        return Enumerable.Range(0, count).Select(i => new T { name = name + " " + i }).ToArray();
    }

    static void MainScene() {
        var cam = Make("Main Camera");
        cam.AddComponent<Animator>();
        cam.AddComponent<CameraController>();
        var sound = Make("Audio Sound Src").AddComponent<AudioSource>();
        Make("Audio Music Src").AddComponent<AudioSource>().Play();
        // This one clip serves as the explosion sound for the player, every traffic car, the
        // police and the rocket.
        var explosionSound = new AudioClip { name = "explosion" };

        var mainCanvas = Make("Main Canvas");
        // The crash canvas starts inactive, while the main canvas and the snow start active.
        var crashCanvas = Make("Crash Canvas", null, "Untagged", false);
        var snow = Make("Snow");
        snow.AddComponent<ParticleSystem>();

        var manager = Make("GameManager");
        var score = manager.AddComponent<GameScore>();
        score.scoreText = Make("Score", mainCanvas).AddComponent<Text>();
        var money = manager.AddComponent<MoneyController>();
        money.moneyText = Make("Coins", mainCanvas).AddComponent<Text>();
        var gpg = manager.AddComponent<PlayServicesController>();
        gpg.alertConnection = Make("Connection Alert", mainCanvas, "Untagged", false);
        manager.AddComponent<AdController>();
        var pause = manager.AddComponent<PauseController>();
        pause.pauseButton = Make("Pause Button", mainCanvas);
        pause.resumeButton = Make("Resume Button", mainCanvas);
        pause.pauseFader = Make("Pause Fader", mainCanvas);
        pause.snowParticles = snow;
        var soundButtons = manager.AddComponent<SoundController>();
        soundButtons.onBut = Make("Sound On Button", mainCanvas);
        soundButtons.offBut = Make("Sound Off Button", mainCanvas);

        // These four templates are also handed to each traffic car and to the police, so all of
        // them spawn the same effects.
        var explosion = Falling("Explosion");
        var wheel = Falling("Wheel");
        var parts = Falling("Parts");
        var scoreFloating = Falling("+10");

        var player = Make("Player", null, "Player");
        player.AddComponent<Rigidbody2D>();
        Make("PlayerSprite", player).AddComponent<SpriteRenderer>();
        var gun = Make("Gun", player);
        gun.AddComponent<Animator>();
        var shield = Make("Shield", player);
        shield.AddComponent<Animator>();
        var nitro = Make("Nitro", player);
        nitro.AddComponent<ParticleSystem>();
        var bullet = Make("Bullet", null, "Bullet", false);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Animator>();
        bullet.AddComponent<BulletController>().bulletSpeed = 20;
        var driver = player.AddComponent<PlayerController>();
        driver.steeringSpeed = 6;
        // There are 18 car sprites, covering car indices 0 to 17, the same range as the "Car N"
        // keys and the shop's car numbers.
        driver.carSprites = Blanks<Sprite>("car", 18);
        driver.firePoint1 = Make("Fire Point 1", player).transform;
        driver.firePoint2 = Make("Fire Point 2", player).transform;
        // The two fire points sit 0.3 to either side of centre at height 0.8. They are set before
        // the player is moved to (0, -2, 0).
        driver.firePoint1.position = new Vector3(-0.3f, 0.8f, 0);
        driver.firePoint2.position = new Vector3(0.3f, 0.8f, 0);
        driver.bulletPrefab = bullet;
        driver.gunObject = gun;
        // Only the magnet effect starts inactive; the shield and nitro objects start active.
        driver.puEffects = new[] { shield, nitro, Make("Magnet", player, "Untagged", false) };
        driver.particleDust = Falling("Dust");
        driver.particleWheel = wheel;
        driver.explosionPrefab = explosion;
        driver.crashedSprite = new Sprite { name = "crashed" };
        // The underscore-named references are set here by hand, so the player uses this scene's
        // sound source, services, money, score and camera objects.
        driver._audioSound = sound;
        driver.explosionSound = explosionSound;
        driver.steerSound = new AudioClip { name = "steer" };
        driver.moneySound = new AudioClip { name = "coin" };
        driver.powerUpSounds = Blanks<AudioClip>("power-up", 5);
        driver._gpg = gpg;
        driver._moneyController = money;
        driver._scoreController = score;
        driver.moneyFloating = Falling("+1");
        driver.scoreFloating = scoreFloating;
        driver._cam = cam;
        driver.mainCanvas = mainCanvas;
        driver.crashCanvas = crashCanvas;
        player.transform.position = new Vector3(0, -2, 0);

        var road = Make("Road");
        var background = road.AddComponent<BackgroundController>();
        background.backgrounds = Blanks<Texture>("road", 10);
        background.snowParticlesObject = snow;
        background._rend1 = Make("Road Tile 1", road).AddComponent<Renderer>();
        background._rend2 = Make("Road Tile 2", road).AddComponent<Renderer>();
        background._rend3 = Make("Road Tile 3", road).AddComponent<Renderer>();
        background._gpg = gpg;

        // Oncoming traffic on the left drives down; traffic on the right goes the player's way,
        // slower than the player, so it too falls back down the screen.
        var spawners = new GameObject[2];
        // Side 0 places its two spawn points at x -2.6 and -0.9, and side 1 at 0.9 and 2.6. These
        // are the same four x values used below for power-ups.
        for (int side = 0; side < 2; side++) {
            spawners[side] = Make(side == 0 ? "Spawner A" : "Spawner B");
            var traffic = spawners[side].AddComponent<SpawnerA>();
            float lane = side == 0 ? -2.6f : 0.9f;
            traffic.spawnPosition1 = new Vector3(lane, 22, 0);
            traffic.spawnPosition2 = new Vector3(lane + 1.7f, 22, 0);
            traffic.carPrefabs = new GameObject[9];
            for (int i = 0; i < 9; i++) {
                var car = Make("Car", null, "Cars", false);
                car.AddComponent<Rigidbody2D>();
                var ai = car.AddComponent<AiCarController>();
                ai.heading = side == 0;
                // Left-side cars head down at speeds 10 to 18. Right-side cars get speeds from -4
                // to -8 in steps of -0.5; for example, i = 3 gives -5.5.
                ai.speed = side == 0 ? 10 + i : -4 - i * 0.5f;
                ai.explosionPrefab = explosion;
                ai.wheelPrefab = wheel;
                ai.partsPrefab = parts;
                ai.scoreFloating = scoreFloating;
                ai.explosionSound = explosionSound;
                traffic.carPrefabs[i] = car;
            }
        }

        // The police template is tagged "Police" and falls at 16, the fastest of the templates.
        var police = Falling("Police", "Police", 16);
        police.AddComponent<Rigidbody2D>();
        var cop = police.AddComponent<PoliceDestroyer>();
        cop.scoreFloating = scoreFloating;
        cop.explosionPrefab = explosion;
        cop.wheelParticle = wheel;
        cop.partsParticle = parts;
        cop.explosionSound = explosionSound;
        var rocket = Falling("Rocket", "Rocket");
        rocket.AddComponent<TargetJoint2D>();
        var projectile = rocket.AddComponent<ProjectileController>();
        projectile.explPrefab = explosion;
        projectile.explosionSound = explosionSound;
        var truck = Falling("WoodTruck", "Wood", 6);
        truck.AddComponent<Rigidbody2D>();
        truck.AddComponent<SpawnWood>().wood = Falling("Wood", "Wood", 4);

        var spawner = Make("Spawner");
        var waves = spawner.AddComponent<OtherSpawner>();
        // The six entries hold the rocket and the police twice each, and the truck and the bridge
        // once each.
        waves.objectsToSpawn = new[] { rocket, police, police, truck, Falling("Bridge", "Bridge"), rocket };
        // Range(1, 4) yields PowerUp1 to PowerUp4, and each template's tag is the same as its
        // name.
        waves.powerUps = Enumerable.Range(1, 4).Select(i => Falling("PowerUp" + i, "PowerUp" + i)).ToArray();
        waves.moneyPrefab = Falling("Money", "Money");
        // All four power-up spawn points share y 22, the traffic spawn height, and z -6.
        waves.powerUpSpawnPositions = new[] { -2.6f, -0.9f, 0.9f, 2.6f }.Select(x => new Vector3(x, 22, -6)).ToArray();
        waves.spawnerA = spawners[0];
        waves.spawnerB = spawners[1];

        // The player and the wave spawner hold the same two traffic spawners, so both act on one
        // pair of objects.
        driver.spawnerA = spawners[0];
        driver.spawnerB = spawners[1];
        driver.spawner = spawner;

        // In Unity an animation event on the road starts the season cycle, after its Start.
        Host.After(0, () => road.SendMessage("BgSwitch"));
    }

    static void ShopScene() {
        var effect = Make("Reward Effect", null, "Untagged", false);
        var alert = Make("Ad Alert", null, "Untagged", false);
        var shop = Make("Shop");
        var garage = shop.AddComponent<ShopController>();
        garage.moneyText = Make("Balance").AddComponent<Text>();
        garage.buyButtons = new GameObject[17];
        garage.takeButtons = new GameObject[17];
        garage.usedButtons = new GameObject[17];
        garage.buyButtonsBut = new Button[17];
        // Slots 0 to 7 hold cars 0 to 7, slots 8 to 16 cars 9 to 17; car 8 has the premium buttons.
        for (int slot = 0; slot < 17; slot++) {
            // Slots 0 to 7 keep their index as the car number; from slot 8 on, the car number is
            // slot plus 1.
            int car = slot < 8 ? slot : slot + 1;
            garage.buyButtons[slot] = Make("Buy Car " + car);
            // The Button of each buy object is stored at the same slot index in buyButtonsBut, so
            // the two arrays line up.
            garage.buyButtonsBut[slot] = garage.buyButtons[slot].AddComponent<Button>();
            garage.takeButtons[slot] = Make("Take Car " + car);
            garage.usedButtons[slot] = Make("Used Car " + car);
        }
        // The premium buttons are listed as used, take, buy, which is the reverse of the buy,
        // take, used order the slot arrays are built in.
        garage.premiumButtons = new[] { Make("Premium Used"), Make("Premium Take"), Make("Premium Buy") };
        var sounds = shop.AddComponent<ShopSounds>();
        sounds._uiSound = shop.AddComponent<AudioSource>();
        sounds.clickSound = new AudioClip { name = "click" };
        // The ad controller and RewardEffectDisabler share the one inactive reward effect object.
        // The ad also gets the shop object and the inactive alert.
        var ad = shop.AddComponent<RewarededAd>();
        ad.shopManager = shop;
        ad.rewardEffect = effect;
        ad.alert = alert;
        shop.AddComponent<RewardEffectDisabler>().rewardEffect = effect;
    }

    static void AboutScene() {
        // The about scene has one root object, which holds only AboutController.
        Make("About").AddComponent<AboutController>();
    }
}
