/*
 * Shows a rewarded video ad on request and reacts to how the viewing ended. Only a fully watched
 * ad reaches Reward1, which reveals the image object; a skip or a failure is just logged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
    public Text gemsCountText;
    public GameObject image;

    public void Start()
    {
    }

    public void ShowRewardedAd()
    {
        // When no rewarded ad is ready, nothing is shown and HandleShowResult is never called.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Reward1();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Runs only on ShowResult.Finished.
    /// </summary>
    void Reward1()
    {
        GameObject gemsCount = GameObject.Find("gemsCount");
        Ads gemsCountAds = gemsCount.GetComponent<Ads>();

        image.SetActive(true);
        Debug.Log("Reward1");
    }
}
