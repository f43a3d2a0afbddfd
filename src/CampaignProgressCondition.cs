using UnityEngine;

/// <summary>
/// A faction locked until the campaign has been cleared up to a progress. The fail object shows
/// for a while when the faction is picked too early.
/// </summary>
public class CampaignProgressCondition : CheckConditionBase
{
    [SerializeField]
    int mRequiredProgress;

    [SerializeField]
    GameObject mFailObject;

    [SerializeField]
    float mDefaultShowTime = 2f;

    public override bool HasClearedCondition()
    {
        return PlayerStatsAndProgress.P_CompletedLevels >= mRequiredProgress;
    }

    public override void ShowConditionFailObject(float time = -1)
    {
        if (time == -1)
            time = mDefaultShowTime;
        StartCoroutine(FindObjectOfType<UIEffectHandler>().BlinkObject(mFailObject, time, string.Empty));
    }
}
