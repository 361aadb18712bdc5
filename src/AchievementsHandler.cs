/*
 * Holds the achievements list, where each entry is just an unlocked flag.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class achievementUnit
{
    public bool unlocked;
}

public class AchievementsHandler : MonoBehaviour {

    public List<achievementUnit> achievements;
}
