/*
 * Scene tests of the conveyor belt, each loading the main scene, running frames by simulated
 * seconds through the host, then reading the belt's sections, its scrolling surface and the
 * endless mode's difficulty steps back from the scene. Collisions are sent as messages rather than
 * simulated, so a handler runs at once with the Collision it is given.
 */
using UnityEngine;
using Xunit;

public class BeltTests : SceneTest
{
    [Fact]
    public void SectionsRunAlongTheBeltAndNewOnesFollow()
    {
        Load("main");
        BeltController belt = Find<BeltController>("Belt");
        GameObject first = belt.sectionList[0];
        // At 0.04 a step, 1.2 seconds of frames carries the first section to about 2.4.
        Host.Run("wait 1.2");
        // 0.04 a step at speed 2; the second section started once the first was 2.3 out.
        Assert.InRange(first.transform.localPosition.x, 2.3f, 2.6f);
        Assert.Equal(2, belt.sectionList.Count);
        Assert.InRange(belt.sectionList[1].transform.localPosition.x, 0f, 0.5f);
        belt.speed = 5f;
        // One frame is enough for every section already on the belt to take up the new speed.
        Host.Run("wait 0.02");
        Assert.All(belt.sectionList, section => Assert.Equal(5f, section.GetComponent<BeltPiece>().speed));
    }

    [Fact]
    public void ASectionAtTheEndLeavesTheListAndTheScene()
    {
        Load("main");
        BeltController belt = Find<BeltController>("Belt");
        GameObject first = belt.sectionList[0];
        // Five more steps of 0.04 move it about 0.2 further, past where the belt lets it go;
        // destruction waits for the end of a frame, so the checks come after the wait.
        first.transform.localPosition = new Vector3(22.9f, 0, 0);
        Host.Run("wait 0.1");
        Assert.DoesNotContain(first, belt.sectionList);
        // The implicit bool of Object turns false once the object is destroyed, though the
        // reference itself is still not null.
        Assert.False(first);
    }

    [Fact]
    public void TheSurfaceScrollsAndCarriesWhatTouchesIt()
    {
        Load("main");
        BeltController belt = Find<BeltController>("Belt");
        // The expected offset works out to 51 × 30 × 0.024 × 0.02 ≈ 0.734, compared to three
        // decimal places.
        Host.Run("wait 1");
        // 51 frames of 0.02 s at speed 30.
        Assert.Equal(51 * 30 * 0.024f * 0.02f, Find<Renderer>("BeltTop").material.mainTextureOffset.y, 3);
        GameObject pastry = GameObject.Find("Croissant1");
        // SendMessage hands the Collision to OnCollisionStay as its single argument, so the
        // surface's handler runs without any physics step.
        GameObject.Find("BeltSurface").SendMessage("OnCollisionStay", new Collision(pastry));
        Assert.Equal("(0.00, 0.00, 0.60)", pastry.GetComponent<Rigidbody>().velocity.ToString());
        // A belt section that the pastry runs into stops it.
        belt.sectionList[0].SendMessage("OnCollisionEnter", new Collision(pastry));
        Assert.Equal("(0.00, 0.00, 0.00)", pastry.GetComponent<Rigidbody>().velocity.ToString());
    }

    [Fact]
    public void EndlessModeStepsUpTheDifficultyEachInterval()
    {
        Load("main");
        Host.Run("wait 10.5");
        GameController game = Find<GameController>("GameController");
        // After 10.5 seconds one difficulty step is expected; the precision arguments allow for
        // float rounding in the stepped values.
        Assert.Equal(2.2f, Find<BeltController>("Belt").speed, 3);
        Assert.Equal(0.015f, game.healthDecayFactor, 4);
        Assert.Equal(3.2f, game.croissantSpawnInterval, 3);
        Assert.Equal(28f, game.orderDueTime);
    }

    [Fact]
    public void DueTimeStopsAtTwentyAndDecayBuildsOnTheHighestSeen()
    {
        Load("main");
        GameController game = Find<GameController>("GameController");
        Find<EndlessController>("Endless").swapInterval = 1f;
        game.orderDueTime = 21f;
        game.healthDecayFactor = 0.5f;
        Host.Run("wait 1");
        // From 21 one step gives 19, and the next step leaves it at 19, so the due time is
        // expected to stop falling once it is no longer above twenty.
        Assert.Equal(19f, game.orderDueTime);
        Assert.Equal(0.505f, game.healthDecayFactor, 4);
        game.healthDecayFactor = 0.2f;
        // Lowering the decay to 0.2 before the next step still leaves 0.505, so each step is
        // expected to build on the highest value seen, not on the field as it now stands.
        Host.Run("wait 1.1");
        Assert.Equal(19f, game.orderDueTime);
        Assert.Equal(0.505f, game.healthDecayFactor, 4);
    }
}
