/*
 * xUnit tests that run the plugin against the stubs and check, by its console output and by the
 * valuables lists it edits, what it does. The constructor sends the console to a buffer before
 * adding the plugin to a host object. Play then installs a run of levels and plays one frame, so
 * the plugin can act on the lists it finds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test loads the plugin as the loader does, then destroys its object and undoes its patches.
public class PluginTests : IDisposable
{
    /// <summary>
    /// Console.SetOut routes the stub logger's Console.WriteLine output here, so tests can search
    /// the log text.
    /// </summary>
    readonly StringWriter log = new();
    readonly GameObject host = new("BepInEx");
    /// <summary>
    /// Built by Item, so it carries ValuableLovePotion; the ring has none and stands for an
    /// ordinary valuable.
    /// </summary>
    readonly GameObject potion = Item("Love Potion");
    readonly GameObject ring = new("Ring");

    public PluginTests()
    {
        Console.SetOut(log);
        host.AddComponent<ILovePotion.ILovePotion>();
    }

    public void Dispose()
    {
        UnityEngine.Object.Destroy(host);
        // UnpatchAll with an id removes only patches owned by that id, whichever Harmony instance
        // made them.
        new Harmony("tests").UnpatchAll("Tornemex.ILovePotion");
    }

    static GameObject Item(string name)
    {
        var item = new GameObject(name);
        item.AddComponent<ValuableLovePotion>();
        return item;
    }

    /// <summary>
    /// big is always null, and medium is null unless given.
    /// </summary>
    static LevelValuables Preset(string name, List<GameObject> small, List<GameObject> medium = null) =>
        new() { name = name, small = small, medium = medium };

    // One level for each preset.
    static List<LevelValuables> Play(params LevelValuables[] presets)
    {
        // Every level holds exactly one preset, so several presets mean several levels, all named
        // Manor.
        RunManager.instance = new() { levels = [.. presets.Select(preset => new Level { name = "Manor", ValuablePresets = [preset] })] };
        MonoBehaviour.PlayFrame();
        // Returns the first level's live list, so a test can add presets to it later.
        return RunManager.instance.levels[0].ValuablePresets;
    }

    [Fact]
    public void PotionOfFirstWizardPresetGoesToEverySmallList()
    {
        var empty = Preset("Wizard Empty", [ring]);
        var tower = Preset("TOWER wizard", null, [potion]);
        var later = Preset("Wizard", [Item("Love Potion 2")]);
        Play(empty, tower, later);
        Assert.Contains("ILovePotion loaded.", log.ToString());
        // The ring stays and potion is appended. "TOWER wizard" is the first preset holding a
        // potion, so its potion is used, not "Love Potion 2", and its null small list is left
        // null.
        Assert.Equal([ring, potion], empty.small);
        Assert.Null(tower.small);
        Assert.Equal([later.small[0], potion], later.small);
    }

    [Fact]
    public void SceneLoadAddsAgainWithoutDuplicatesUntilDestroyed()
    {
        var presets = Play(Preset("Wizard", [potion]));
        presets.Add(Preset("Valuables", []));
        SceneManager.LoadScene("Level");
        MonoBehaviour.PlayFrame();
        // Each list has potion exactly once: the first already held it, and the second, added
        // after the first frame, gets it on scene load.
        Assert.Equal([potion], presets[0].small);
        Assert.Equal([potion], presets[1].small);
        UnityEngine.Object.Destroy(host);
        presets.Add(Preset("Valuables", []));
        SceneManager.LoadScene("Level");
        MonoBehaviour.PlayFrame();
        // Once the host is destroyed, a scene load no longer adds anything.
        Assert.Empty(presets[2].small);
    }

    [Fact]
    public void WithoutWizardPotionWarnsAndChangesNothing()
    {
        var wizard = Preset("Wizard", [ring]);
        var plain = Preset("Valuables", [potion]);
        Play(wizard, plain);
        // plain holds a potion but its name lacks "Wizard", so it is not used as a source.
        Assert.Contains("ValuableLovePotion prefab not found in any 'Wizard' preset.", log.ToString());
        Assert.Equal([ring], wizard.small);
        Assert.Equal([potion], plain.small);
    }

    [Fact]
    public void PlayerControllerStartLogsPrefixThenPostfix()
    {
        new GameObject("Player").AddComponent<PlayerController>();
        Assert.EndsWith("PlayerController Start Prefix\n[Debug: ILovePotion] PlayerController Start Postfix\n", log.ToString());
    }
}
