/*
 * Turns each input line into one frame of a scene that the constructor builds and tunes. A frame
 * reads its words, runs FixedUpdate, moves the player by its velocity, delivers the typed contacts
 * and runs Update last, so each phase sees what the one before it set. Input.down and
 * Time.deltaTime are rewritten at the start of every frame.
 */
using TMPro;
using UnityEngine;

// Does Unity's part in code: builds the scene that the scripts look up, calls Awake and Start,
// then runs one frame a typed line and prints what the frame shows.
public class Game
{
    /// <summary>
    /// Each row names the segment drawn in its left, middle and right column, with -1 for a blank;
    /// the columns print '|', '_' and '|', so {1, 3, 2} reads "|_|" only when segments 1, 3 and 2
    /// are all on.
    /// </summary>
    static readonly int[][] rows = { new[] { -1, 0, -1 }, new[] { 1, 3, 2 }, new[] { 4, 6, 5 } };
    readonly List<GameObject> objects = new();
    readonly GameObject player;
    bool quit;

    public Game()
    {
        Add("SurviveTime").AddComponent<TextMeshProUGUI>();
        Add("BestTimeNum").AddComponent<TextMeshProUGUI>().text = "0.00";
        Add("ClockSecond").AddComponent<ClockSecond>();
        var clock = Add("DigitalClock");
        clock.AddComponent<DigitalClock>();
        for (int digit = 0; digit < 2; digit++)
        {
            var display = Add("Digit" + digit);
            display.AddComponent<NumberDisplay>();
            display.transform.SetParent(clock.transform);
            for (int i = 0; i < 7; i++)
            {
                var segment = Add("Segment" + i);
                segment.transform.SetParent(display.transform);
                // The first display starts with every segment but 3 lit, which the rows table
                // draws as a 0.
                segment.SetActive(digit == 0 && i != 3);
            }
        }
        player = Add("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        var script = player.AddComponent<Player>();
        script.speed = 250;
        script.jumpVelo = 8;
        script.unbeatbleTime = 3;
        Add("Ground").AddComponent<Collider2D>();
        Add("Spike").AddComponent<Collider2D>().gameObject.tag = "Deadly";
        var saw = Add("Saw").AddComponent<Collider2D>();
        saw.gameObject.tag = "Deadly";
        saw.isTrigger = true;

        // Main reads quit only before taking the next line, so the frame that quits still prints.
        Application.quitting += () => quit = true;
        // Every object gets Awake before any object gets Start, each in the order it was added.
        Send("Awake");
        Send("Start");
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    GameObject Add(string name)
    {
        var added = new GameObject(name);
        objects.Add(added);
        return added;
    }

    void Send(string methodName) => objects.ForEach(o => o.SendMessage(methodName));

    public string Frame(string line)
    {
        Input.down.Clear();
        // A number word replaces this, the last one winning: "2.9 Spike" is a 2.9 s frame in which
        // Spike is touched.
        Time.deltaTime = 0.02f;
        var contacts = new List<string>();
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // Numbers are tried first, so a digit word is always a frame length even though
            // Enum.TryParse accepts numeric text; key names ignore case, so "mouse0" gives Mouse0.
            if (float.TryParse(word, out var seconds)) Time.deltaTime = seconds;
            else if (Enum.TryParse(word, true, out KeyCode key)) Input.down.Add(key);
            else if (GameObject.Find(word.TrimStart('-'))?.GetComponent<Collider2D>() != null) contacts.Add(word);
            else Console.Error.WriteLine("unknown word: " + word);
        }

        Send("FixedUpdate");
        var body = player.GetComponent<Rigidbody2D>();
        var p = player.transform.position;
        // Uses fixedDeltaTime, not the typed length, so an x velocity of 5 always moves the player
        // 0.10.
        player.transform.position = new Vector3(p.x + body.velocity.x * Time.fixedDeltaTime, p.y + body.velocity.y * Time.fixedDeltaTime, p.z);
        // Contacts arrive after the move and before Update, in typed order; a leading '-' ends a
        // contact.
        foreach (var word in contacts)
        {
            var other = GameObject.Find(word.TrimStart('-'));
            if (word[0] == '-') player.SendMessage("OnCollisionExit2D", new Collision2D { gameObject = other });
            else if (other.GetComponent<Collider2D>().isTrigger) player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
            else player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
        Send("Update");
        return Show();
    }

    string Show()
    {
        var script = player.GetComponent<Player>();
        var v = player.GetComponent<Rigidbody2D>().velocity;
        var p = player.transform.position;
        var c = player.GetComponent<SpriteRenderer>().color;
        var hand = Get<ClockSecond>("ClockSecond");
        var clock = Get<DigitalClock>("DigitalClock");
        var digits = new[] { clock.secondNum1, clock.secondNum0 };
        return $"time {Get<TextMeshProUGUI>("SurviveTime").text} best {Get<TextMeshProUGUI>("BestTimeNum").text}"
            + $" position ({p.x:0.00}, {p.y:0.00}) velocity ({v.x:0.00}, {v.y:0.00}) color ({c.r}, {c.g}, {c.b})"
            + $" canJump {script.canJump} canDoubleJump {script.canDoubleJump} hand {hand.transform.rotation.eulerAngles.z:0.00} speed {hand.secondSpeed}"
            + string.Concat(rows.Select(row => "\n" + string.Join(" ", digits.Select(d =>
                string.Concat(row.Select((s, i) => s >= 0 && d.numParts[s].activeSelf ? "|_|"[i] : ' '))))));
    }

    public static void Main()
    {
        var game = new Game();
        // Each frame prints four lines: the status line, then the three segment rows.
        for (string line; !game.quit && (line = Console.ReadLine()) != null;)
            Console.WriteLine(game.Frame(line));
    }
}
