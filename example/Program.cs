// Plays the host's part: each argument is one level with one preset, "level|preset|small|medium|big".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

var run = new RunManager { levels = [.. args.Select(arg => arg.Split('|')).Select(parts => new Level
{
    name = parts[0],
    ValuablePresets = [new() { name = parts[1], small = Items(parts[2]), medium = Items(parts[3]), big = Items(parts[4]) }]
})] };

var loader = new GameObject("BepInEx");
loader.AddComponent<ILovePotion.ILovePotion>();
MonoBehaviour.PlayFrame();
RunManager.instance = run;
new GameObject("Player").AddComponent<PlayerController>();
MonoBehaviour.PlayFrame();
SceneManager.LoadScene("Level");
MonoBehaviour.PlayFrame();
Object.Destroy(loader);

// Items split by commas, "-" for a null list; a "Love Potion" carries its component.
static List<GameObject> Items(string list) => list == "-" ? null : [.. list.Split(',').Select(name =>
{
    var item = new GameObject(name);
    if (name.EndsWith("Love Potion")) item.AddComponent<ValuableLovePotion>();
    return item;
})];
