// Stand-in for the game's own classes, which can't be had here: only what the plugin, the example and the tests use.
using System.Collections.Generic;
using UnityEngine;

public class RunManager
{
    public static RunManager instance;
    public List<Level> levels;
}

public class Level : Object
{
    public List<LevelValuables> ValuablePresets;
}

public class LevelValuables : Object
{
    public List<GameObject> small, medium, big;
}

public class ValuableLovePotion : MonoBehaviour { }

public class PlayerController : MonoBehaviour
{
    void Start() { }
}
