/*
 * Marks an achievement unlocked by its index, looking the handler up on the Canvas_Achievements
 * object when none is assigned.
 */
using UnityEngine;

public class AchievementsInActionHandler : MonoBehaviour
{

    public AchievementsHandler handler;

    public void StartUnlockWithAddToQueue(int achievementID)
    {
        if (handler == null)
        {
            handler = GameObject.Find("Canvas_Achievements").GetComponent<AchievementsHandler>();
        }
        handler.achievements[achievementID].unlocked = true;
    }
}
