using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads a scene (main unless named) and plays it from input lines, then prints
/// the saved settings and the texts on screen. Input: "wait SECONDS", "load SCENE",
/// "OBJECT MESSAGE" (a button, touch or animation event) or "OBJECT MESSAGE OTHER" (a contact,
/// with OnCollisionEnter2D or OnTriggerEnter2D).
/// </summary>
public static class Program {

    static readonly string[] keys = new[] { "Money", "High Score", "Car Type", "Volume", "SessionID", "Premium" }
        .Concat(Enumerable.Range(0, 18).Select(i => "Car " + i)).ToArray();

    public static void Main(string[] args) {
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "main");
        string line;
        while ((line = Console.ReadLine()) != null) {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2) {
                continue;
            }
            if (words[0] == "wait") {
                Host.Play(float.Parse(words[1], CultureInfo.InvariantCulture));
            } else if (words[0] == "load") {
                SceneManager.LoadScene(words[1]);
            } else if (GameObject.Find(words[0]) is GameObject target) {
                if (words.Length == 2) {
                    target.SendMessage(words[1]);
                } else if (GameObject.Find(string.Join(" ", words.Skip(2))) is GameObject other) {
                    Host.Contact(target, other, words[1] == "OnTriggerEnter2D");
                } else {
                    Console.WriteLine("No active object named " + string.Join(" ", words.Skip(2)));
                }
            } else {
                Console.WriteLine("No active object named " + words[0]);
            }
        }
        foreach (string key in keys) {
            Console.WriteLine(key + ": " + PlayerPrefs.GetInt(key));
        }
        foreach (var go in Host.Objects.Where(go => go.activeInHierarchy)) {
            if (go.GetComponent<Text>() is Text text) {
                Console.WriteLine(go.name + " text: " + text.text);
            }
        }
    }
}
