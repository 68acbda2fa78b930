/*
 * Achievement hook whose AddAchievement does nothing and whose callback only logs the status
 * string it receives.
 */
using UnityEngine;

public class SocialPlatformPlugin : MonoBehaviour {

    public SocialPlatformPlugin()
    {
    }

    /*****************************************
     * AddAchievement
    ******************************************/
    public void AddAchievement(string id){
    }

    public void AddAchievementCallback(string stat){
        Debug.Log("AddAchievementCallback: " + stat);
    }
}
