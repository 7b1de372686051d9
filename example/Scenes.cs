// The Unity player's part: builds the menu and kitchen scenes from the game's scripts, as the
// scenes would set them up, and runs them on commands typed on standard input. Art is blank
// placeholders: sprites with names only.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    static void Main()
    {
        Register();
        SceneManager.LoadScene(0);
        Engine.Run(Console.In);
    }

    // Build index 0 is the menu, 1 the kitchen.
    public static void Register()
    {
        SceneManager.Register(0, Menu);
        SceneManager.Register(1, Kitchen);
    }

    static void Menu()
    {
        new GameObject("Play").AddComponent<ÓpenGame>();
    }

    // Stations are trigger boxes without a Rigidbody2D, apart from one another: the door and the
    // toilet on the left, the grinder, crates and bin along the top, the plates, the serving
    // station and the waiter below. The player and the customers stand at z = -5, as the plates do,
    // so that they are in reach.
    static void Kitchen()
    {
        GameObject player = Place(new GameObject("Player"), 0, 0, -5);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Box(player, 1, false);
        PlayerController walking = player.AddComponent<PlayerController>();
        walking.speed = 2;
        walking.leftLeg = Child(player, "LeftLeg").AddComponent<Animator>();
        walking.rightLeg = Child(player, "RightLeg").AddComponent<Animator>();
        player.AddComponent<PickUpContoller>().xCar = -1;

        GameObject customer = Place(Solid("Customer", "Body", null, 1), -6, 0, -5);
        customer.AddComponent<Animator>();
        AI ai = customer.AddComponent<AI>();
        ai.clipLength = 12;
        ai.sprites = new[] { Art("Customer1"), Art("Customer2"), Art("Customer3") };
        ai.L_Leg = Child(customer, "L_Leg");
        ai.L_Leg.AddComponent<Animator>();
        ai.R_Leg = Child(customer, "R_Leg");
        ai.R_Leg.AddComponent<Animator>();

        BodyPart belly = Part("Belly");
        BodyPart leg = Part("Leg");
        BodyPart arm = Part("Arm");
        Food[] dishes = { Dish("Burger", belly, leg), Dish("Spaghetti", arm), Dish("Steak", leg, leg) };

        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.NPC = customer;
        manager.plateSpawn = Place(new GameObject("PlateSpawn"), 2, -2);
        manager.plates = new[] { dishes[0].gameObject, dishes[1].gameObject, dishes[2].gameObject };

        Crate[] crates = { AddCrate(belly, 0), AddCrate(leg, 2), AddCrate(arm, 4) };
        GameObject grinder = Station("Grinder", -3, 4);
        Grind grind = grinder.AddComponent<Grind>();
        grind.scores = new[] { new GameObject("Score").AddComponent<ScoreKeeping>() };
        grind.crates = crates;
        grind.bloodParticles = grinder.AddComponent<ParticleSystem>();

        Station("ServingStation", 6, -2).AddComponent<ServingStation>().menu = dishes;
        Orders orders = Place(new GameObject("Orders"), 0, 6).AddComponent<Orders>();
        orders.Banners = new GameObject[3];
        for (int i = 0; i < orders.Banners.Length; i++)
        {
            orders.Banners[i] = Child(orders.gameObject, "Banner" + i);
            orders.Banners[i].AddComponent<Image>();
            orders.Banners[i].SetActive(false);
        }
        GameObject waiter = Place(new GameObject("Waiter"), 8, -2);
        waiter.AddComponent<Animator>();
        waiter.AddComponent<Waiter>();

        Station("Bin", 6, 4).AddComponent<Bin>();
        GameObject censor = Place(new GameObject("Censor"), -6, 7);
        censor.AddComponent<SpriteRenderer>().sprite = Art("Censor");
        Station("Toilet", -6, 4).AddComponent<Toilet>().censor = censor;
        Station("Door", -6, 0).AddComponent<Door>();

        Spawner spawner = Place(new GameObject("Spawner"), 0, -6).AddComponent<Spawner>();
        spawner.audi = spawner.gameObject.AddComponent<AudioSource>();
        spawner.spawnHolders = new[] { Projectile("Projectile1"), Projectile("Projectile2"), Projectile("Projectile3") };
    }

    // Touching the solid box makes a part the player's pickup target; a plate takes it through
    // its trigger box.
    static BodyPart Part(string id)
    {
        GameObject gameObject = Solid(id, "BodyPart", Art(id), .5f);
        Box(gameObject, .5f, true);
        BodyPart part = gameObject.AddComponent<BodyPart>();
        part.ID = id;
        part.sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
        return part;
    }

    static Food Dish(string id, params BodyPart[] ingredients)
    {
        Food food = Solid(id, "Food", Art("Plate"), 1).AddComponent<Food>();
        food.ID = id;
        food.sprite = Art(id);
        food.ingredientsNeeded = ingredients;
        food.ingredientsAdded = new BodyPart[0];
        return food;
    }

    static Crate AddCrate(BodyPart part, float x)
    {
        Crate crate = Station(part.ID + "Crate", x, 4).AddComponent<Crate>();
        crate.ID = part.ID;
        crate.bodyPart = part.gameObject;
        crate.parts = 2;
        return crate;
    }

    static GameObject Projectile(string name)
    {
        GameObject gameObject = GameObject.Prefab(name);
        gameObject.AddComponent<SpriteRenderer>().sprite = Art(name);
        despawnProj despawn = gameObject.AddComponent<despawnProj>();
        despawn.t = 1;
        despawn.destryed = gameObject;
        return gameObject;
    }

    static GameObject Station(string name, float x, float y)
    {
        GameObject station = Place(new GameObject(name), x, y);
        Box(station, 1.5f, true);
        return station;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.position = parent.transform.position;
        child.transform.parent = parent.transform;
        return child;
    }

    // A prefab with a sprite, a Rigidbody2D and a solid box.
    static GameObject Solid(string name, string tag, Sprite sprite, float size)
    {
        GameObject gameObject = GameObject.Prefab(name);
        gameObject.tag = tag;
        gameObject.AddComponent<SpriteRenderer>().sprite = sprite;
        gameObject.AddComponent<Rigidbody2D>();
        Box(gameObject, size, false);
        return gameObject;
    }

    static GameObject Place(GameObject gameObject, float x, float y, float z = 0)
    {
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    static void Box(GameObject gameObject, float size, bool isTrigger)
    {
        Collider2D box = gameObject.AddComponent<Collider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = isTrigger;
    }

    static Sprite Art(string name) => new Sprite { name = name };
}
