/*
 * Checks each game job on the scenes that Scenes registers by feeding text commands to Engine.Run
 * and then reading the state of objects it finds by name. Each test loads a scene, which destroys
 * the root objects left by the test before, so state carries over only through statics such as
 * Input's axes, Engine's clock and ServingStation's event. Prefab copies made with
 * Object.Instantiate get a "(Clone)" suffix that Find then looks up. Drop moves a thing onto a
 * station and runs one frame, so that Engine's physics sends the new contact messages.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scene, the input and the static events are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, on the scenes that example/ registers, driven by the engine's commands.
public class JobTests
{
    /// <summary>
    /// Run clears Engine.quit before reading, so a test that follows EscapeQuits still gets its
    /// commands run.
    /// </summary>
    static void Run(string commands) => Engine.Run(new StringReader(commands));

    /// <summary>
    /// Only active objects that are not destroyed match, so a null result means the object is
    /// destroyed, inactive or a prefab.
    /// </summary>
    static GameObject Find(string name) => Engine.Find(name);

    static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>
    /// The copy is no longer a prefab, so it is active. It appears at the prefab's world position,
    /// and from then on both Find and the physics see it.
    /// </summary>
    static T Copy<T>(GameObject prefab) => Object.Instantiate(prefab).GetComponent<T>();

    /// <summary>
    /// Register is called again so that a test can run on its own; registering an index twice only
    /// replaces its build action.
    /// </summary>
    static GameManager Kitchen()
    {
        Scenes.Register();
        SceneManager.LoadScene(1);
        return Get<GameManager>("GameManager");
    }

    // Puts a thing where the player would drop it and runs a frame.
    static T Drop<T>(T thing, string station) where T : Component
    {
        thing.transform.position = Find(station).transform.position;
        // A wait of 0.02 rounds to exactly one frame. In that frame Physics compares the new
        // overlaps with those of the frame before and sends enter or exit messages.
        Run("wait 0.02");
        return thing;
    }

    [Fact]
    public void PlayOpensTheKitchen()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Click invokes the public parameterless method on each script of the active object named
        // Play, and the Player exists only in the kitchen scene.
        Run("click Play onPLayClick");
        Assert.Null(Find("Play"));
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void WalkingMovesTurnsAndStops()
    {
        Kitchen();
        PlayerController player = Get<PlayerController>("Player");
        PickUpContoller hands = Get<PickUpContoller>("Player");
        // Two waits of 0.5 s make 50 frames. At speed 2 the expected distance is about 2, and the
        // range leaves room for a frame more or less.
        Run("axis Horizontal 1\nwait 0.5\nwait 0.5");
        Assert.InRange(player.transform.position.x, 1.8f, 2.2f);
        Assert.Equal(("Walking", "Walking"), (player.leftLeg.lastTrigger, player.rightLeg.lastTrigger));
        Assert.Equal((-1, 1f), (player.transform.localScale.x, hands.xCar));
        // Setting the axis back to 0 also matters for later tests, because Input.axes is static
        // and keeps its last value across scenes.
        Run("axis Horizontal -1\nwait 0.1\naxis Horizontal 0\nwait 0.1");
        float x = player.transform.position.x;
        Run("wait 0.5");
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(("Idle", "Idle"), (player.leftLeg.lastTrigger, player.rightLeg.lastTrigger));
        Assert.Equal((1, -1f), (player.transform.localScale.x, hands.xCar));
    }

    [Fact]
    public void Fire1GrabsATouchedCustomerInRangeAndDropsIt()
    {
        AI customer = Copy<AI>(Kitchen().NPC);
        Transform player = Find("Player").transform;
        customer.transform.position = player.position + new Vector3(.5f, 0);
        Run("wait 0.02");
        // Solid boxes get no exit message when they part, since Engine sends only OnTriggerExit2D,
        // so at 3 units only the distance should keep Fire1 from grabbing.
        customer.transform.position = player.position + new Vector3(3, 0);
        Run("press Fire1");
        Assert.False(customer.killed);

        customer.transform.position = player.position + new Vector3(.5f, 0);
        Run("wait 0.02\npress Fire1");
        Assert.True(customer.killed);
        Assert.Equal((player, 90f), (customer.transform.parent, customer.transform.eulerAngles.z));
        // While simulated is false, Physics leaves the body's box out of every contact, so a
        // carried body touches no station.
        Assert.False(customer.GetComponent<Rigidbody2D>().simulated);
        Assert.All(new[] { customer.gameObject, customer.L_Leg, customer.R_Leg }, o => Assert.False(o.GetComponent<Animator>().enabled));
        Run("press Fire1");
        Assert.Null(customer.transform.parent);
        Assert.True(customer.GetComponent<Rigidbody2D>().simulated);
    }

    [Fact]
    public void ACustomerComesAfterSpawnDelayAndLeavesAfterClipLength()
    {
        // Engine rounds each wait to whole 0.02 s frames, so 0.1 s short of spawnDelay must show
        // no customer, and 0.2 s more passes the delay.
        Run($"wait {Kitchen().spawnDelay - .1f}");
        Assert.Null(Find("Customer(Clone)"));
        Run("wait 0.2");
        AI customer = Get<AI>("Customer(Clone)");
        Assert.Contains(customer.GetComponent<SpriteRenderer>().sprite, customer.sprites);
        // clipLength is 12 in this scene.
        Run($"wait {customer.clipLength}");
        Assert.Null(Find("Customer(Clone)"));
    }

    [Fact]
    public void TheGrinderTakesABodyAndRefillsTheCrates()
    {
        GameObject customer = Kitchen().NPC;
        Crate[] crates = Get<Grind>("Grinder").crates;
        // Twenty drops give the random refill room to show both outcomes. Each string, such as
        // Belly1Leg2Arm1, gives the parts each crate gained from one body.
        var gains = Enumerable.Range(0, 20).Select(_ =>
        {
            int[] before = crates.Select(c => c.parts).ToArray();
            Assert.False(Drop(Copy<AI>(customer), "Grinder").gameObject.activeInHierarchy);
            return string.Concat(crates.Select((c, i) => c.ID + (c.parts - before[i])));
        }).ToList();
        Assert.All(gains, gain => Assert.Matches("^Belly1Leg[12]Arm[12]$", gain));
        Assert.Contains(gains, gain => gain.Contains("Leg2"));
        Assert.Contains(gains, gain => gain.Contains("Arm2"));
        Assert.True(Get<ParticleSystem>("Grinder").played);
    }

    [Fact]
    public void Fire2AtACrateGivesAPartUntilItIsEmpty()
    {
        Kitchen();
        Crate crate = Get<Crate>("BellyCrate");
        // Drop works on the player as well: it is moved onto the crate, and one frame registers
        // the contact.
        Transform player = Drop(Find("Player").transform, "BellyCrate");
        Run("press Fire2");
        Assert.Equal(player.position, Find("Belly(Clone)").transform.position);
        // Starting from 2 parts, the first press and the second take one each, and the third finds
        // the crate empty, so the count stays at 0.
        Run("press Fire2\npress Fire2");
        Assert.Equal(0, crate.parts);
        crate.parts = 2;
        // The plate spawn is far from the crate, so the crate's trigger contact ends and Fire2
        // must leave the refilled count alone.
        Drop(player, "PlateSpawn");
        Run("press Fire2");
        Assert.Equal(2, crate.parts);
    }

    [Fact]
    public void ThePlateButtonsPutTheirDishesAtThePlateSpawn()
    {
        Vector3 spawn = Kitchen().plateSpawn.transform.position;
        Run("click GameManager SpawnBorgor\nclick GameManager SpawnSpaghetti\nclick GameManager SpawnSteak");
        Assert.Equal(new Vector3(spawn.x - .5f, spawn.y, -5), Find("Burger(Clone)").transform.position);
        Assert.Equal(new Vector3(spawn.x, spawn.y, -5), Find("Spaghetti(Clone)").transform.position);
        Assert.Equal(new Vector3(spawn.x + .5f, spawn.y, -5), Find("Steak(Clone)").transform.position);
    }

    [Fact]
    public void TheRecipesPartsMakeTheDishReady()
    {
        Kitchen();
        GameObject leg = Get<Crate>("LegCrate").bodyPart;
        // One frame after the click lets the new plate's scripts Start and its boxes join the
        // contacts before any part lands on it.
        Run("click GameManager SpawnSteak\nwait 0.02");
        Food steak = Get<Food>("Steak(Clone)");
        // Steak needs two legs, so one leg is not enough. The arm is no ingredient and stays
        // unparented, and the second leg is taken as a child of the plate and completes it.
        Drop(Copy<BodyPart>(leg), "Steak(Clone)");
        Assert.False(steak.isReady);
        Assert.Null(Drop(Copy<BodyPart>(Get<Crate>("ArmCrate").bodyPart), "Steak(Clone)").transform.parent);
        Assert.Equal(steak.transform, Drop(Copy<BodyPart>(leg), "Steak(Clone)").transform.parent);
        Assert.True(steak.isReady);
        Assert.Equal(steak.sprite, steak.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void AnOrderComesEveryTenSecondsUpToMaxOrderLength()
    {
        Kitchen();
        ServingStation station = Get<ServingStation>("ServingStation");
        // With one order every 10 s, another 30 s would bring three in all, but maxOrderLength 2
        // stops the count at two.
        station.maxOrderLength = 2;
        GameObject[] banners = Get<Orders>("Orders").Banners;
        int changes = 0;
        ServingStation.OrderListChange count = orders => changes++;
        ServingStation.OnListChange += count;
        Run("wait 10.1");
        Assert.Equal(1, changes);
        Assert.Contains(station.orders[0], station.menu);
        Assert.Equal(station.orders[0].sprite, banners[0].GetComponent<Image>().sprite);
        Assert.Equal((true, false), (banners[0].activeInHierarchy, banners[1].activeInHierarchy));
        Run("wait 30");
        // The handler must be removed because OnListChange is a static event and would otherwise
        // keep counting in later tests.
        ServingStation.OnListChange -= count;
        Assert.Equal(2, changes);
    }

    [Fact]
    public void AReadyOrderedDishIsServed()
    {
        Kitchen();
        ServingStation station = Get<ServingStation>("ServingStation");
        GameObject[] banners = Get<Orders>("Orders").Banners;
        // 20.1 s brings two orders. A copy of the first that is not ready stays on the station,
        // while a ready one is taken and the second order moves to the front.
        Run("wait 20.1");
        Food first = station.orders[0], second = station.orders[1];
        Assert.True(Drop(Object.Instantiate(first), "ServingStation").gameObject.activeInHierarchy);
        Food hot = Object.Instantiate(first);
        hot.isReady = true;
        Assert.False(Drop(hot, "ServingStation").gameObject.activeInHierarchy);
        Assert.Equal(new[] { second, null }, station.orders.Take(2));
        Assert.Equal(second.sprite, banners[0].GetComponent<Image>().sprite);
        Assert.False(banners[1].activeInHierarchy);
        Assert.Equal("Collect", Get<Animator>("Waiter").lastTrigger);

        // This picks a menu dish other than the one remaining order. It is refused even when
        // ready, and the order list stays as it was.
        Food unordered = Object.Instantiate(station.menu.First(dish => dish.ID != second.ID));
        unordered.isReady = true;
        Assert.True(Drop(unordered, "ServingStation").gameObject.activeInHierarchy);
        Assert.Equal(second, station.orders[0]);
    }

    [Fact]
    public void TheBinTakesPartsAndDishesButNotBodies()
    {
        GameManager manager = Kitchen();
        Assert.False(Drop(Copy<BodyPart>(Get<Crate>("BellyCrate").bodyPart), "Bin").gameObject.activeInHierarchy);
        Assert.False(Drop(Copy<Food>(manager.plates[0]), "Bin").gameObject.activeInHierarchy);
        Assert.True(Drop(Copy<AI>(manager.NPC), "Bin").gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheCensorCoversABodyInTheToilet()
    {
        AI body = Copy<AI>(Kitchen().NPC);
        Transform censor = Get<Transform>("Censor");
        Vector3 origin = censor.position;
        Vector3 seat = Drop(body, "Toilet").transform.position;
        Assert.Equal(new Vector3(seat.x - .1f, seat.y - .2f, -6), censor.position);
        // The plate spawn lies outside the toilet's trigger, so the exit message must put the
        // censor back where it started.
        Drop(body, "PlateSpawn");
        Assert.Equal(origin, censor.position);
    }

    [Fact]
    public void TheDoorNarrowsWhileABodyIsInTheDoorway()
    {
        // The copy appears at the customer prefab's spot, -6, 0, which is also the Door station's,
        // so one frame is enough to start the doorway contact.
        AI body = Copy<AI>(Kitchen().NPC);
        Transform door = Get<Transform>("Door");
        float x = door.position.x;
        Run("wait 0.02");
        Assert.Equal(.1f, door.localScale.x);
        Assert.Equal(x + .2f, door.position.x, 4);
        Drop(body, "PlateSpawn");
        Assert.Equal(1, door.localScale.x);
        Assert.Equal(x, door.position.x, 4);
    }

    [Fact]
    public void TheSpawnerSendsOutAThingThatDespawns()
    {
        Kitchen();
        Spawner spawner = Get<Spawner>("Spawner");
        int frames = 0;
        // Frames run one at a time until the spawner scores, capped at 200 frames or 4 s. The
        // elapsed time must then fall between minTime and maxTime, with 0.05 s of slack for frame
        // rounding.
        for (; spawner.score == 0 && frames < 200; frames++)
        {
            Run("wait 0.02");
        }
        Assert.InRange(frames * .02f, spawner.minTime, spawner.maxTime + .05f);
        // Single fails unless exactly one of the three projectile copies exists.
        GameObject thing = new[] { 1, 2, 3 }.Select(i => Find($"Projectile{i}(Clone)")).Single(o => o != null);
        Assert.Equal(spawner.transform.position, thing.transform.position);
        Assert.Equal(thing.name == "Projectile3(Clone)" ? spawner.rotationY : spawner.rotationZ, thing.transform.eulerAngles);
        Assert.True(spawner.audi.played);
        Run($"wait {thing.GetComponent<despawnProj>().t}");
        Assert.False(thing.activeInHierarchy);
    }

    [Fact]
    public void EscapeQuits()
    {
        Kitchen();
        // Run checks quit before reading the next line, so the click never runs and no steak
        // appears.
        Run("press Escape\nclick GameManager SpawnSteak");
        Assert.True(Engine.quit);
        Assert.Null(Find("Steak(Clone)"));
    }
}
