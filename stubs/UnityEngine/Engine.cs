// Stand-in for the Unity engine, which cannot run here: the engine loop. Frames of 0.02 s of game
// time, messages by name to the scripts, coroutines, 2D box contacts, and a run of typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    // Set by Application.Quit: the run ends after this frame.
    public static bool quit;
    // Every GameObject that is not destroyed, prefabs included.
    internal static readonly List<GameObject> objects = new();
    const double frameTime = 0.02;
    static double time;
    static readonly List<Routine> routines = new();
    static HashSet<(Collider2D, Collider2D)> contacts = new();
    static readonly Dictionary<(Type, string), MethodInfo> messages = new();

    class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; }

    // One command a line until the input ends or the game quits:
    // axis NAME VALUE, press BUTTON, wait SECONDS, click OBJECT METHOD, show.
    public static void Run(TextReader input)
    {
        quit = false;
        for (string line; !quit && (line = input.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            double number = 0;
            bool numbered = words.Length > 1 && double.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            else if (words[0] == "axis" && words.Length == 3 && numbered)
            {
                Input.axes[words[1]] = (float)number;
            }
            else if (words[0] == "press" && words.Length == 2)
            {
                Input.down.Add(words[1]);
                Frame();
                Input.down.Clear();
            }
            else if (words[0] == "wait" && words.Length == 2 && numbered)
            {
                for (long n = (long)Math.Round(number / frameTime); n > 0 && !quit; n--)
                {
                    Frame();
                }
            }
            else if (words[0] == "click" && words.Length == 3)
            {
                Click(words[1], words[2]);
            }
            else if (words[0] == "show" && words.Length == 1)
            {
                foreach (GameObject o in objects.Where(o => o.activeInHierarchy))
                {
                    Console.WriteLine(string.Join(" | ", o.components.Select(c => c.Show()).Where(s => s != null)
                        .Prepend(o.name + " " + o.transform.position + " rot " + o.transform.eulerAngles)));
                }
            }
            else
            {
                Console.WriteLine("unknown command: " + line.Trim());
            }
        }
    }

    // The active scene object so named, or null.
    public static GameObject Find(string name) => objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

    static void Frame()
    {
        time += frameTime;
        Scripts().ForEach(Begin);
        Scripts().ForEach(script => Call(script, "FixedUpdate"));
        Physics();
        Scripts().ForEach(script => { Begin(script); Call(script, "Update"); });
        foreach (Routine routine in routines.ToArray())
        {
            if (routine.owner == null)
            {
                routines.Remove(routine);
            }
            else if (time >= routine.due - 1e-6)
            {
                Step(routine);
            }
        }
    }

    static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    static bool Live(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

    // Start, once, before the first Update.
    static void Begin(MonoBehaviour script)
    {
        if (!script.started && Live(script))
        {
            script.started = true;
            Call(script, "Start");
        }
    }

    // A message by name to an enabled script of an active object, whatever its access.
    internal static void Call(MonoBehaviour script, string message, object argument = null)
    {
        var key = (script.GetType(), message);
        if (!messages.TryGetValue(key, out MethodInfo method))
        {
            messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        if (method != null && Live(script))
        {
            Guard(() => method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument }));
        }
    }

    static void Send(GameObject gameObject, string message, object argument = null) =>
        gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(script => Call(script, message, argument));

    // The message to the object and all its children.
    internal static void Broadcast(GameObject gameObject, string message)
    {
        Send(gameObject, message);
        gameObject.transform.children.ToList().ForEach(child => Broadcast(child.gameObject, message));
    }

    // An exception is printed as an error line, and the run goes on.
    static void Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Exception error = (e as TargetInvocationException)?.InnerException ?? e;
            Debug.Log("Error: " + error.GetType().Name + ": " + error.Message);
        }
    }

    // Runs to the first yield at once; a WaitForSeconds resumes after that much game time.
    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

    static void Step(Routine routine)
    {
        routines.Remove(routine);
        bool more = false;
        Guard(() => more = routine.body.MoveNext());
        if (more)
        {
            routine.due = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(routine);
        }
    }

    // Moves the simulated bodies, then sends the contact messages of the boxes that start or stop
    // to overlap. A box takes part while its Rigidbody2D, if it has one, is simulated.
    static void Physics()
    {
        foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).ToList())
        {
            if (body != null && body.simulated)
            {
                body.transform.position += new Vector3((float)(body.velocity.x * frameTime), (float)(body.velocity.y * frameTime));
            }
        }
        var boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
            .Select(box => (box, body: Body(box), position: box.transform.position))
            .Where(entry => entry.body?.simulated != false).ToList();
        HashSet<(Collider2D, Collider2D)> before = contacts;
        contacts = new();
        for (int i = 0; i < boxes.Count; i++)
        {
            for (int j = i + 1; j < boxes.Count; j++)
            {
                var (a, aBody, p) = boxes[i];
                var (b, bBody, q) = boxes[j];
                if (aBody != bBody
                    && Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x
                    && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y)
                {
                    contacts.Add((a, b));
                }
            }
        }
        foreach ((Collider2D a, Collider2D b) in contacts.Except(before).ToList())
        {
            Contact(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
        }
        foreach ((Collider2D a, Collider2D b) in before.Except(contacts).Where(pair => pair.Item1.isTrigger || pair.Item2.isTrigger).ToList())
        {
            Contact(a, b, "OnTriggerExit2D");
        }
    }

    static void Contact(Collider2D a, Collider2D b, string message)
    {
        bool collision = message == "OnCollisionEnter2D";
        Send(a.gameObject, message, collision ? new Collision2D { gameObject = b.gameObject } : b);
        Send(b.gameObject, message, collision ? new Collision2D { gameObject = a.gameObject } : a);
    }

    // The box's own Rigidbody2D, else its nearest parent's, or null.
    static Rigidbody2D Body(Collider2D box)
    {
        Transform transform = box.transform;
        while (transform != null && transform.GetComponent<Rigidbody2D>() == null)
        {
            transform = transform.parent;
        }
        return transform?.GetComponent<Rigidbody2D>();
    }

    // A public method of the scripts of a scene object, called as a UI button's OnClick does.
    static void Click(string objectName, string methodName)
    {
        var calls = Find(objectName)?.components.OfType<MonoBehaviour>()
            .Select(script => (script, method: script.GetType().GetMethod(methodName, Type.EmptyTypes)))
            .Where(call => call.method != null && !call.method.IsStatic).ToList();
        if (calls == null || calls.Count == 0)
        {
            Console.WriteLine("unknown object or method: " + objectName + " " + methodName);
        }
        calls?.ForEach(call => Guard(() => call.method.Invoke(call.script, null)));
    }
}
