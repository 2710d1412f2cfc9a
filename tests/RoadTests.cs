/*
 * Check traffic and the road in the main scene: both spawners, pooled cars and their speeds, the
 * pause at zero speed, waves of obstacles and pickups, explosions, the wood truck, and the
 * scrolling road with its seasons. Cars lists active car clones by their AiCarController heading,
 * and Shook checks that the camera animator plays camerashake.
 */
using System.Linq;
using GooglePlayGames;
using Lean;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoadTests : SceneTest {

    static bool Heading(GameObject car) => car.GetComponent<AiCarController>().heading;

    static GameObject[] Cars(bool heading) =>
        Host.Objects.Where(go => go.name == "Car(Clone)" && go.activeSelf && Heading(go) == heading).ToArray();

    static void Shook() =>
        Assert.Equal(Animator.StringToHash("camerashake"), Get<Animator>("Main Camera").playing);

    [Fact]
    public void BothSpawnersSendCarsThatDriveAndReturnToThePool() {
        Load("main");
        // Plays single frames, at most 1200 or 20 s, until each heading has an active car.
        for (int i = 0; i < 1200 && !(Cars(true).Any() && Cars(false).Any()); i++) {
            Host.Play(1 / 60f);
        }
        var oncoming = Cars(true).First();
        var sameWay = Cars(false).First();
        float y1 = oncoming.transform.position.y, y2 = sameWay.transform.position.y;
        Host.Play(0.5f);
        // In 0.5 s a heading car falls more than 4.9 units and the other more than 1.9, that is,
        // faster than 9.8 and 3.8 a second.
        Assert.True(oncoming.transform.position.y < y1 - 4.9f);
        Assert.True(sameWay.transform.position.y < y2 - 1.9f);
        // Spawner A is stopped so that it cannot take the despawned car from the pool before the
        // test's own Spawn does.
        Find("Spawner A").SetActive(false);
        var car = Spawn("Car", 0, -39.9f);
        Host.Play(0.1f);
        // A car at y -39.9 goes back to the pool within 0.1 s, and the next Spawn of a car hands
        // back that same object.
        Assert.False(car.activeSelf);
        Assert.Same(car, Spawn("Car", 0, 22));
    }

    [Fact]
    public void CarsGoingThePlayersWayStopAfterACrash() {
        Load("main");
        var prefab = Get<SpawnerA>("Spawner B").carPrefabs[0];
        var car = LeanPool.Spawn(prefab, new Vector3(2.6f, 10, 0), Quaternion.identity);
        Host.Play(1f);
        Assert.True(car.transform.position.y < 6.1f);
        Host.Contact(Find("Player"), Spawn("Rocket", 0, 0));
        // The rocket contact crashes the player. After 1.1 s the car must have stopped, so one
        // more second leaves its y unchanged.
        Host.Play(1.1f);
        float stopped = car.transform.position.y;
        Host.Play(1f);
        Assert.Equal(stopped, car.transform.position.y);
    }

    [Fact]
    public void CarsOnABridgeDriveAt12UntilTheyGoBackToThePool() {
        Load("main");
        var prefab = Get<SpawnerA>("Spawner A").carPrefabs[0];
        var car = LeanPool.Spawn(prefab, new Vector3(-2.6f, 10, 0), Quaternion.identity);
        Host.Contact(car, Spawn("Bridge", -2.6f, 10), true);
        Host.Play(0.5f);
        // On the bridge the car covers about 6 units in 0.5 s, which is 12 a second. Taken from
        // the pool again, it covers about 5, so the bridge speed does not carry over.
        Assert.InRange(car.transform.position.y, 3.8f, 4.2f);
        LeanPool.Despawn(car);
        Assert.Same(car, LeanPool.Spawn(prefab, new Vector3(-2.6f, 10, 0), Quaternion.identity));
        Host.Play(0.5f);
        Assert.InRange(car.transform.position.y, 4.8f, 5.2f);
    }

    [Fact]
    public void SpawnerBSpawnsAgainAfterTheWavePause() {
        Load("main");
        var spawnerB = Get<SpawnerA>("Spawner B").gameObject;
        // At most 6000 frames, or 100 s, are played until Spawner B goes inactive.
        for (int i = 0; i < 6000 && spawnerB.activeSelf; i++) {
            Host.Play(1 / 60f);
        }
        Assert.False(spawnerB.activeSelf);
        Host.Play(8f);
        Assert.True(spawnerB.activeSelf);
        // Eight seconds later it is back, and 2.5 s after that a car with heading false is above y
        // 9.
        Host.Play(2.5f);
        Assert.Contains(Cars(false), car => car.transform.position.y > 9);
    }

    [Fact]
    public void SpawnersPauseWhileTheSpeedIsZero() {
        Load("main");
        PlayerController.globalSpeed = 0;
        // At speed 0, ten seconds add no car clones; back at speed 1, six seconds do.
        Host.Play(10f);
        int spawned = Host.Objects.Count(go => go.name == "Car(Clone)");
        Host.Play(10f);
        Assert.Equal(spawned, Host.Objects.Count(go => go.name == "Car(Clone)"));
        PlayerController.globalSpeed = 1;
        Host.Play(6f);
        Assert.True(Host.Objects.Count(go => go.name == "Car(Clone)") > spawned);
    }

    [Fact]
    public void WavesBringObstaclesCoinsAndTheFourPowerUps() {
        Load("main");
        Host.Play(40f);
        foreach (string name in new[] { "Rocket", "Police", "Money", "PowerUp1", "PowerUp2", "PowerUp3", "PowerUp4" }) {
            Assert.Contains(Host.Objects, go => go.name == name + "(Clone)");
        }
    }

    [Fact]
    public void ShotPoliceCarExplodesForTenPoints() {
        Load("main");
        var police = Spawn("Police", 0, 3);
        Host.Contact(police, Spawn("Bullet", 0, 2.5f));
        Assert.False(police.activeSelf);
        Assert.Equal(1, Active("Explosion(Clone)"));
        Shook();
        Host.Play(1 / 60f);
        Assert.Equal("10", Get<Text>("Score").text);
    }

    [Fact]
    public void RocketAimsAtThePlayerAndExplodesBelowTheLine() {
        Load("main");
        Find("Player").transform.position = new Vector3(-2, -2, 0);
        var rocket = Spawn("Rocket", 0, 22);
        var target = rocket.GetComponent<TargetJoint2D>().target;
        Assert.Equal((-2f, -2f), (target.x, target.y));
        Host.Play(1.9f);
        Assert.True(rocket.activeSelf);
        Host.Play(0.3f);
        // Coming from y 22, the rocket survives 1.9 s and explodes before 2.2 s, with the
        // explosion sound and a camera shake.
        Assert.False(rocket.activeSelf);
        Assert.Equal(1, Active("Explosion(Clone)"));
        Assert.Equal("explosion", Get<AudioSource>("Audio Sound Src").lastOneShot.name);
        Shook();
    }

    [Fact]
    public void WoodTruckDropsFourPiecesOneBurstAtATime() {
        Load("main");
        var truck = Spawn("WoodTruck", 2.67f, 10);
        Host.Play(1 / 60f);
        int Pieces() => Host.Objects.Count(go => go.tag == "Wood" && go.transform.parent == truck.transform);
        truck.SendMessage("Wood");
        Assert.Equal(1, Pieces());
        Host.Play(0.2f);
        truck.SendMessage("Wood");
        Host.Play(0.25f);
        // One piece comes at once. A second message 0.2 s later brings the total to four within
        // 0.25 s, and a third message adds one more at once.
        Assert.Equal(4, Pieces());
        truck.SendMessage("Wood");
        Assert.Equal(5, Pieces());
    }

    [Fact]
    public void RoadScrollsWrapsAndChangesWithTheSeasons() {
        Load("main");
        var road = Find("Road").transform;
        var tile = Get<Renderer>("Road Tile 1").material;
        Host.Play(1f);
        // At 12 units a second, the road reaches about -12 after one second and by 1.4 s has
        // wrapped up to between 10 and 16.
        Assert.InRange(road.position.y, -12.3f, -11.7f);
        Host.Play(0.4f);
        Assert.InRange(road.position.y, 10f, 16f);
        Host.Play(43f);
        Assert.Equal("road 0", tile.mainTexture.name);
        // The tile shows road 0 at 44.4 s and road 1 or road 2 at 49.4 s.
        Host.Play(5f);
        Assert.Contains(tile.mainTexture.name, new[] { "road 1", "road 2" });
        Host.Play(130f);
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_10"]);
        Assert.True(Find("Snow").activeSelf);
        // At 179.4 s achievement 10 is complete and snow shows, but winter only starts by 227.4 s.
        Assert.False(PlayerController.winter);
        Host.Play(48f);
        Assert.True(PlayerController.winter);
    }

    [Fact]
    public void RoadSpeedFollowsTheGlobalSpeed() {
        Load("main");
        var road = Get<BackgroundController>("Road");
        foreach (var (global, speed) in new[] { (2, 22f), (0, 0f), (1, 12f) }) {
            PlayerController.globalSpeed = global;
            Host.Play(1 / 60f);
            Assert.Equal(speed, road.speed);
        }
    }
}
