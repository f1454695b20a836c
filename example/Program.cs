using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the level, then plays it, feeding the device's input from standard input, one
/// command per line.
/// </summary>
public static class Program {

    public static void Main()
    {
        Level.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Command(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("Can't do: " + line.Trim() + " (" + e.Message + ")");
            }
        }
    }

    static float F(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static void Command(string[] w)
    {
        PlayerCtrl player = UnityEngine.Object.FindObjectOfType<PlayerCtrl>();
        switch (w[0])
        {
            case "wait":
                Level.Play(F(w[1]));
                Console.WriteLine("[" + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s] hero " + (player ? player.transform.position.ToString() : "gone")
                    + ", state " + FlyingManager.playerCurrentState + ", CompletedTasks " + PlayerPrefs.GetInt("CompletedTasks"));
                break;
            case "move":
                Input.SetAxis("Horizontal", F(w[1]));
                Input.SetAxis("Vertical", F(w[2]));
                break;
            case "drag":
                Input.SetMouseButton(0, true);
                Input.SetAxis("Mouse X", F(w[1]));
                Input.SetAxis("Mouse Y", F(w[2]));
                break;
            case "release":
                Input.SetMouseButton(0, false);
                Input.SetAxis("Mouse X", 0);
                Input.SetAxis("Mouse Y", 0);
                break;
            case "rope":
                UnityEngine.Object.FindObjectOfType<RopeRay>().ThrowRope();
                break;
            case "jump":
                player.JumpUp(GameObject.Find("Jump Button").GetComponent<ETCButton>());
                break;
            case "punch":
                player.punch(true);
                player.PunchRightEventActive();
                Level.Play(0.3f);
                player.PunchRightEventDisable();
                player.punch(false);
                break;
            case "kick":
                player.kick(true);
                player.KickRightEventActive();
                Level.Play(0.3f);
                player.KickRightEventDisable();
                player.kick(false);
                break;
            case "shoot":
                player.shoot(w[1] == "on");
                break;
            case "mode":
                player.ChangePlayerMode(int.Parse(w[1]), int.Parse(w[2]));
                break;
            case "weapon":
                player.SwitchMyWeapon(int.Parse(w[1]), int.Parse(w[2]));
                break;
            case "drive":
                GameObject.Find("VehiclePlayer").transform.position = new Vector3(F(w[1]), 0, F(w[2]));
                break;
            default:
                throw new ArgumentException("no such command");
        }
    }
}
