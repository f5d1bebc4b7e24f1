using UnityEngine;

/// <summary>
/// On the stage target banner: shows either the boss layout or the gather layout.
/// </summary>
public class StageTargetGatherObj : MonoBehaviour
{
    public GameObject bossObj;
    public GameObject gatherObj;

    public void ShowBoss()
    {
        bossObj.SetActive(true);
        gatherObj.SetActive(false);
    }

    public void ShowGather()
    {
        bossObj.SetActive(false);
        gatherObj.SetActive(true);
    }
}
