/*
 * Checks the main scene's score. Two seconds of driving gives 19 to 21 points, and a bullet
 * destroying a car adds 10, plus up to 1 for the extra frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreTests : SceneTest {

    [Fact]
    public void ScoreGrowsWhileDrivingAndByTenPerCarDestroyed() {
        Load("main");
        Host.Play(2f);
        var text = Get<Text>("Score");
        int driven = int.Parse(text.text);
        Assert.InRange(driven, 19, 21);
        var car = Spawn("Car", 0, 3);
        Host.Contact(car, Spawn("Bullet", 0, 2.5f));
        Host.Play(1 / 60f);
        Assert.InRange(int.Parse(text.text), driven + 10, driven + 11);
    }
}
