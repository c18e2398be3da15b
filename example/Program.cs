// The engine's part, which Unity plays in the game: lays out the scene as the editor's scene would,
// runs the frames and passes the player's typed commands on, one a line, printing what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // The ball's distance from the column's axis, where each barrier spans its 45° slot.
    const float radius = 1.5f;

    public static void Main()
    {
        Setup();
        // 'wait 2' runs two frames, so the first status printed comes after the scene's components
        // have started.
        Console.WriteLine(Run("wait 2"));
        string line;
        // Ends at end of input or on 'quit' padded with spaces; any other line, a blank one too,
        // prints one reply.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Run(line));
        }
    }

    public static void Setup()
    {
        // Resources.Add unlists each prefab, so Frame never reaches it and Status never lists it;
        // it is only cloned.
        GameObject pillar = new GameObject();
        pillar.AddComponent<MeshRenderer>();
        Resources.Add("Pillar", pillar);
        for (int i = 0; i < 3; i++)
        {
            // A barrier prefab is an empty root with one child, the model, reached through
            // GetChild(0); Barrier sets each clone's kind.
            GameObject barrier = new GameObject(), model = new GameObject();
            model.AddComponent<MeshRenderer>();
            model.AddComponent<MeshCollider>();
            model.transform.position = new Vector3(0, 0.15f, radius);
            // The model sits at slot 0, radius out along z, so a barrier's yaw picks its slot;
            // width 2 × 1.5 × sin 22.5° ≈ 1.15, the chord of a 45° slot at that radius, and 0.3
            // high, centred where Ring probes.
            model.transform.localScale = new Vector3(2 * radius * MathF.Sin(MathF.PI / 8), 0.3f, 1);
            model.transform.parent = barrier.transform;
            Resources.Add("Barrier/" + i, barrier);
        }
        Engine.scene = Scene;
        Engine.Load();
    }

    static void Scene()
    {
        // AddComponent sends Awake at once, so each static instance is set as its component is
        // added.
        new GameObject().AddComponent<MemoryPool>();
        GameObject ball = new GameObject();
        ball.transform.position = new Vector3(0, 1.5f, radius);
        ball.AddComponent<Player>();
        new GameObject().AddComponent<PlayerPos>().transform.position = ball.transform.position;
        AudioController audio = new GameObject().AddComponent<AudioController>();
        audio.audiosource = audio.gameObject.AddComponent<AudioSource>();
        audio.scoresource = audio.speedUpsource = audio.crushsource = audio.crushsource2 = audio.Jumpsource = audio.victorysource = audio.diesource = new AudioClip();
        UIController ui = new GameObject().AddComponent<UIController>();
        ui.startWindows = new GameObject().AddComponent<Image>();
        // While false, GameController.Update ignores the start tap; the tests expect a tap to
        // count after the first bounce.
        ui.startWindows.raycastTarget = false;
        ui.ADSButton = new GameObject().AddComponent<Button>();
        ui.ADSNum = 2;
        ui.lastLevelImage = new GameObject().AddComponent<Image>();
        ui.levelUp = new GameObject().AddComponent<Text>();
        ui.levelUp.gameObject.SetActive(false);
        GameController game = new GameObject().AddComponent<GameController>();
        game.rotateBarrier = new GameObject().transform;
        game.ps = new GameObject().AddComponent<ParticleSystem>();
        game.diePs = new GameObject().AddComponent<ParticleSystem>();
    }

    // Runs one command: tap, drag by degrees, wait frames, press the ad button.
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int amount = 0;
        // && binds before ||: a non-number second word, or three words or more, empties the array,
        // so FirstOrDefault gives null and the default case answers. A lone word keeps amount 0.
        if (words.Length == 2 && !int.TryParse(words[1], out amount) || words.Length > 2) words = new string[0];
        switch (words.FirstOrDefault())
        {
            case "tap":
                // Engine.Frame clears the press at each frame's end, so only the next frame sees
                // it.
                Input.mouseDown = true;
                // and two frames more, for a reloaded scene to start and lay out its top ring
                Engine.Frame();
                Engine.Frame();
                break;
            case "drag":
                // The frame at the end applies it while the run is on: GameController.Update takes
                // it off rotateBarrier's yaw, so 'drag 90' brings Ring's slot 2 under the ball.
                Input.mouseX = amount;
                break;
            case "wait":
                // From 1, because the frame after the switch is the last: 'wait 30' runs 29 here
                // and one there, and 'wait 0' still one.
                for (int i = 1; i < amount; i++) Engine.Frame();
                break;
            case "ad":
                if (!UIController.instance.ADSButton.gameObject.active) return "no ad button is shown";
                UIController.instance.ADSButton.onClick.Invoke();
                break;
            default:
                return "unknown command '" + command + "': tap, drag DEGREES, wait FRAMES, ad, quit";
        }
        Engine.Frame();
        return Status();
    }

    public static string Status()
    {
        GameController game = GameController.instance;
        UIController ui = UIController.instance;
        // A won level also sets isGameOver, so level complete is checked before game over.
        string window = ui.startWindows.gameObject.active ? "start" : ui.levelUp.gameObject.active ? "level complete" : game.isGameOver ? "game over" : "play";
        string texts = string.Join(" ", Engine.objects.Where(o => o.active).Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => "\"" + t.text + "\""));
        return "level " + game.level + " score " + GameController.score + " window " + window + (ui.ADSButton.gameObject.active ? " +ad" : "") + " texts [" + texts + "] ring " + Ring();
    }

    // The ring below the ball, its eight 45° slots from the ball's side: o ring, X hazard, F finish, . gap.
    public static string Ring()
    {
        Transform pillar = Pillar.pillarList[0].transform;
        string slots = "";
        for (int k = 0; k < 8; k++)
        {
            // k = 2 gives (1.5·sin 90°, y + 0.15, 1.5·cos 90°) = (1.5, y + 0.15, 0), a quarter
            // turn from the ball.
            Vector3 point = new Vector3(radius * MathF.Sin(k * MathF.PI / 4), pillar.position.y + 0.15f, radius * MathF.Cos(k * MathF.PI / 4));
            char slot = '.';
            for (int i = 0; i < pillar.childCount; i++)
            {
                Transform barrier = pillar.GetChild(i);
                BarrierType type = barrier.GetComponent<Barrier>().myType;
                // A hazard once found stays: it wins over any other barrier whose box holds the
                // same point.
                if (barrier.GetChild(0).GetComponent<MeshCollider>().Contains(point) && slot != 'X')
                {
                    slot = type == BarrierType.blank ? 'F' : type == BarrierType.score ? 'o' : 'X';
                }
            }
            slots += slot;
        }
        return slots;
    }
}
