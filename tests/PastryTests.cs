/*
 * Checks the pastry, spawner and plate code in the main and start menu scenes by calling their
 * methods or sending collision messages directly, then reading transforms, rigidbodies, layers and
 * audio sources a frame or more later. Picking up moves a pastry onto the hold point and records
 * it on the player, and dropping reverses each of those changes. The plate tests rely on the
 * pastry's parent: only a pastry that is the plate's sole child is clamped and, after staying
 * there long enough, made kinematic.
 */
using UnityEngine;
using Xunit;

public class PastryTests : SceneTest
{
    [Fact]
    public void APastryIsPickedUpHeldAndDropped()
    {
        Load("main");
        Croissant pastry = Find<Croissant>("Croissant1");
        PlayerController player = Find<PlayerController>("Player");
        Rigidbody body = pastry.GetComponent<Rigidbody>();
        pastry.PickUp();
        // The hold happens on a later frame, so one 0.02 s wait is needed before the parent, pose
        // and player fields can be read.
        Host.Run("wait 0.02");
        Assert.Same(GameObject.Find("HoldPoint").transform, pastry.transform.parent);
        Assert.Equal("(0.00, 0.05, 0.10)", pastry.transform.localPosition.ToString());
        Assert.Equal(90f, pastry.transform.localEulerAngles.y, 3);
        Assert.True(body.isKinematic);
        Assert.Same(pastry, player.croissant);
        Assert.True(player.holding);
        // The action time is stamped at pick-up, one 0.02 s wait before this read.
        Assert.Equal(Time.time - 0.02f, player.actionTime, 4);
        Assert.Equal(2, pastry.gameObject.layer);
        Assert.True(pastry.GetComponent<AudioSource>().isPlaying);
        pastry.Drop();
        Host.Run("wait 0.02");
        Assert.Null(pastry.transform.parent);
        Assert.False(player.holding);
        Assert.Null(player.croissant);
        Assert.False(body.isKinematic);
        // Dropping sets layer 9, where holding had set layer 2.
        Assert.Equal(9, pastry.gameObject.layer);
    }

    [Fact]
    public void OnlyPickupablePastriesAreTakenAndOnlyLoudContactsCrunch()
    {
        Load("main");
        Croissant pastry = Find<Croissant>("Croissant1");
        AudioSource source = pastry.GetComponent<AudioSource>();
        // A pastry that is not pickupable ignores PickUp: it stays unparented and makes no sound.
        pastry.pickupable = false;
        pastry.PickUp();
        Assert.Null(pastry.transform.parent);
        Assert.False(source.isPlaying);
        // A contact with an object tagged NoSound plays nothing.
        pastry.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Quiet") { tag = "NoSound" }));
        Assert.False(source.isPlaying);
        // With the source disabled, a contact still picks a clip from collisionSounds but cannot
        // play it.
        source.enabled = false;
        pastry.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Plate")));
        Assert.Contains(source.clip, pastry.collisionSounds);
        Assert.False(source.isPlaying);
        source.enabled = true;
        pastry.gameObject.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Plate")));
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void TheSpawnerDropsASilentCopyEachIntervalUpToThreeHundred()
    {
        Load("start_menu");
        Transform spawner = GameObject.Find("Spawner").transform;
        Host.Run("wait 5.1");
        Assert.Equal(1, spawner.childCount);
        Croissant copy = spawner.GetChild(0).GetComponent<Croissant>();
        Assert.False(copy.pickupable);
        Assert.False(copy.GetComponent<AudioSource>().enabled);
        Assert.Equal(2, copy.gameObject.layer);
        Assert.Equal(spawner.position.ToString(), copy.transform.position.ToString());
        // The 299 fillers plus the first copy bring the spawner to 300 children, so the next
        // interval must add nothing.
        for (int i = 1; i < 300; i++) new GameObject("Filler").transform.SetParent(spawner);
        Host.Run("wait 5.1");
        Assert.Equal(300, spawner.childCount);
    }

    [Fact]
    public void ThePlateHoldsItsPastryAndSettlesIt()
    {
        Load("main");
        Transform plate = GameObject.Find("Plate").transform;
        Transform pastry = GameObject.Find("Croissant1").transform;
        pastry.SetParent(plate);
        // Without includeY only x and z are clamped to ±0.1: (0.5, 0.5, -0.5) becomes (0.1, 0.5,
        // -0.1).
        pastry.localPosition = new Vector3(0.5f, 0.5f, -0.5f);
        Host.Run("wait 0.02");
        Assert.Equal("(0.10, 0.50, -0.10)", pastry.localPosition.ToString());
        Assert.False(pastry.GetComponent<Rigidbody>().isKinematic);
        Host.Run("wait 0.3");
        Assert.True(pastry.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ThePlateBoundsYOnlyWhenAskedAndSettlesOnlyALonePastryThatStays()
    {
        Load("main");
        Bounder plate = Find<Bounder>("Plate");
        Transform first = GameObject.Find("Croissant1").transform;
        // With includeY set, y is clamped too, so 0.5 becomes 0.2.
        plate.includeY = true;
        first.SetParent(plate.transform);
        first.localPosition = new Vector3(0, 0.5f, 0);
        Host.Run("wait 0.02");
        Assert.Equal(0.2f, first.localPosition.y, 4);
        // Leaving the plate before it settles keeps the rigidbody non-kinematic.
        first.SetParent(null);
        Host.Run("wait 0.4");
        Assert.False(first.GetComponent<Rigidbody>().isKinematic);
        first.SetParent(plate.transform);
        // With a second pastry on the plate, the first is neither clamped, keeping x = 1, nor
        // settled.
        GameObject.Find("Croissant2").transform.SetParent(plate.transform);
        first.localPosition = new Vector3(1, 0, 0);
        Host.Run("wait 0.4");
        Assert.Equal(1f, first.localPosition.x, 4);
        Assert.False(first.GetComponent<Rigidbody>().isKinematic);
    }
}
