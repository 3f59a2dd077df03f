/*
 * Handles the UI buttons that switch panels, toggle sound, open external pages and hand out
 * one-off rewards. Each Show handler makes one of five panels visible and hides the other four,
 * and each Hide handler hides all five, so these handlers leave at most one of the five panels
 * open. Gem and gold rewards are written straight into the shared Gems and Click components.
 * Click.Update saves the gemsForFB flag and Click.LoadButtonScript reads it back, so the page
 * bonus survives restarts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour
{
    public GameObject clickShop2;
    public GameObject buildingShop;
    public GameObject menuInfo;
    public GameObject addDiamonds;
    public GameObject specialUpgrades;
    public GameObject unmuteButton;
    public GameObject muteButton;
    public GameObject unMuteImage;
    public GameObject FBThanks;
    public GameObject Welcome;
    public GameObject Reward1;
    public GameObject Reward2;
    public GameObject Reward3;
    public GameObject Reward4;
    public GameObject CreditsWindow;
    public GameObject CreditsWindow2;
    public Button ParachuteButton;
    public AudioClip button;
    public AudioSource mySource;

    /// <summary>
    /// 0 until the page bonus has been granted, then 1. It is saved under the key FBGems.
    /// </summary>
    public int gemsForFB;
    /// <summary>
    /// Holds the last roll of RandomReward, from 1 to 4.
    /// </summary>
    public int reward;

    public Click click;
    public Gems gems;

    public Camera mainCamera;

    /// <summary>
    /// Opening a panel also hides the other four, so they never overlap. The same pattern repeats
    /// in each Show method below.
    /// </summary>
    public void ShowBuildingShop()
    {
        buildingShop.SetActive(true);
        clickShop2.SetActive(false);
        menuInfo.SetActive(false);
        addDiamonds.SetActive(false);
        specialUpgrades.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    /// <summary>
    /// Hides all five panels, not only this one, so any Hide button works as a general close.
    /// </summary>
    public void HideBuildingShop()
    {
        buildingShop.SetActive(false);
        clickShop2.SetActive(false);
        menuInfo.SetActive(false);
        addDiamonds.SetActive(false);
        specialUpgrades.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void ShowClickShop()
    {
        clickShop2.SetActive(true);
        buildingShop.SetActive(false);
        menuInfo.SetActive(false);
        addDiamonds.SetActive(false);
        specialUpgrades.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void HideClickShop()
    {
        clickShop2.SetActive(false);
        buildingShop.SetActive(false);
        menuInfo.SetActive(false);
        addDiamonds.SetActive(false);
        specialUpgrades.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void ShowMenuInfo()
    {
        menuInfo.SetActive(true);
        buildingShop.SetActive(false);
        clickShop2.SetActive(false);
        addDiamonds.SetActive(false);
        specialUpgrades.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void HideMenuInfo()
    {
        menuInfo.SetActive(false);
        buildingShop.SetActive(false);
        clickShop2.SetActive(false);
        addDiamonds.SetActive(false);
        specialUpgrades.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void ShowAddDiamond()
    {
        addDiamonds.SetActive(true);
        menuInfo.SetActive(false);
        buildingShop.SetActive(false);
        clickShop2.SetActive(false);
        specialUpgrades.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void HideAddDiamond()
    {
        addDiamonds.SetActive(false);
        menuInfo.SetActive(false);
        buildingShop.SetActive(false);
        clickShop2.SetActive(false);
        specialUpgrades.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void ShowSpecialUpgrades()
    {
        specialUpgrades.SetActive(true);
        menuInfo.SetActive(false);
        buildingShop.SetActive(false);
        clickShop2.SetActive(false);
        addDiamonds.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void HideSpecialUpgrades()
    {
        specialUpgrades.SetActive(false);
        menuInfo.SetActive(false);
        buildingShop.SetActive(false);
        clickShop2.SetActive(false);
        addDiamonds.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    /// <summary>
    /// AudioListener.volume is global, so this silences every source, including the click sound
    /// played just after.
    /// </summary>
    public void MuteMusic()
    {
        AudioListener.volume = 0;
        muteButton.SetActive(false);
        unmuteButton.SetActive(true);
        unMuteImage.SetActive(true);
        mySource.PlayOneShot(button, 1);
    }

    /// <summary>
    /// Volume is restored before the click sound plays, so this click is heard.
    /// </summary>
    public void UnMuteGame()
    {
        AudioListener.volume = 1;
        muteButton.SetActive(true);
        unmuteButton.SetActive(false);
        unMuteImage.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void RateGame()
    {
        Application.OpenURL("market://details?id=com.SampleStudio.Developyourworld");
        mySource.PlayOneShot(button, 1);
    }

    /// <summary>
    /// The page opens on every press. The 100-gem bonus and the thanks panel appear only while
    /// gemsForFB is 0, and setting it to 1 blocks repeats; Click.Update saves the flag.
    /// </summary>
    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/Sample-Studio-Page/");
        if (gemsForFB == 0)
        {
            FBThanks.SetActive(true);
            menuInfo.SetActive(false);
            gems.gemsCount += 100;
            gemsForFB = 1;
        }
        mySource.PlayOneShot(button, 1);
    }

    public void HideFacebook()
    {
        FBThanks.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    /// <summary>
    /// Opens the default mail client with the address filled in as the recipient.
    /// </summary>
    public void Email()
    {
        string email = "contact@samplestudio.example";
        Application.OpenURL("mailto:" + email);
        mySource.PlayOneShot(button, 1);
    }

    /// <summary>
    /// Closes only the welcome panel and leaves the other panels as they are.
    /// </summary>
    public void HideWelcome()
    {
        Welcome.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound, so reward is 1 to 4, each with a 1 in
    /// 4 chance. Every outcome disables the parachute button and shows its matching panel: 1 adds
    /// 50 gems, 2 doubles gold, 3 halves it, and 4 gives nothing. For example, 1000 gold becomes
    /// 2000 on a 2 or 500 on a 3.
    /// </summary>
    public void RandomReward()
    {
        reward = Random.Range(1, 5);

        if (reward == 1)
        {
            ParachuteButton.interactable = false;
            Reward1.SetActive(true);
            gems.gemsCount += 50;
        }
        if (reward == 2)
        {
            ParachuteButton.interactable = false;
            Reward2.SetActive(true);
            click.gold *= 2;
        }
        if (reward == 3)
        {
            ParachuteButton.interactable = false;
            Reward3.SetActive(true);
            click.gold *= 0.5f;
        }
        if (reward == 4)
        {
            ParachuteButton.interactable = false;
            Reward4.SetActive(true);
            Debug.Log("NOTHING");
        }
        mySource.PlayOneShot(button, 1);
    }

    /// <summary>
    /// Each HideRewardN closes only its own panel. The parachute button stays in the state
    /// RandomReward set.
    /// </summary>
    public void HideReward1()
    {
        Reward1.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void HideReward2()
    {
        Reward2.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void HideReward3()
    {
        Reward3.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }
    public void HideReward4()
    {
        Reward4.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }

    public void ShowCreditsWindow()
    {
        CreditsWindow.SetActive(true);
        mySource.PlayOneShot(button, 1);
    }
    public void HideCreditsWindow()
    {
        CreditsWindow.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }
    /// <summary>
    /// Swaps to the second credits page; BackCreditsWindow2 reverses the swap.
    /// </summary>
    public void NextCreditsWindow()
    {
        CreditsWindow.SetActive(false);
        CreditsWindow2.SetActive(true);
        mySource.PlayOneShot(button, 1);
    }
    public void HideCreditsWindow2()
    {
        CreditsWindow2.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }
    public void BackCreditsWindow2()
    {
        CreditsWindow.SetActive(true);
        CreditsWindow2.SetActive(false);
        mySource.PlayOneShot(button, 1);
    }
    /// <summary>
    /// Adds 50 gems every time and, unlike the other handlers, plays no click sound.
    /// </summary>
    public void AddDiamonds()
    {
        gems.gemsCount += 50;
    }
}
