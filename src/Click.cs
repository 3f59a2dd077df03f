/*
 * Holds the gold total and turns clicks into gold using a combo multiplier. Start loads the saved
 * game from PlayerPrefs, credits gold earned while offline, restarts gem-bought boosts, seeds
 * first-run costs and shows the buildings and scenery that the saved flags unlock. Update
 * refreshes the display, derives gold per click and writes progress back every frame. Clicked,
 * Multiplier and isMultiplierFalse share isMultiplierActive and multiplier: the combo grows while
 * clicking continues and resets after a pause.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Click : MonoBehaviour
{
    public Text goldDisplay;
    public int goldperclick = 1;
    public float gold;
    public int gpscount = 0;
    public int gpc = 1;
    public bool isClicked = false;

    /// <summary>
    /// True while a Multiplier coroutine is waiting, which stops Clicked from starting another one.
    /// </summary>
    public bool isMultiplierActive = false;
    /// <summary>
    /// Combo factor applied to each click. It starts at 1 and Update caps it at 3.
    /// </summary>
    public float multiplier = 1f;

    public Gems gems;
    public ItemManager item;
    public GoldPerSecond gps;
    public Offline off;
    public GameObject coin;

    public GameObject parachute;
    public UpgradeManager upg;
    public ButtonScript buttsc;

    public Text offlineTime;
    public Text earnedGold;
    public Text multiplierText;

    void Start()
    {
        // Saved values are loaded before anything below uses them. gps is loaded here rather than
        // relying on GoldPerSecond.Start, because Unity does not fix the order of Start calls
        // across objects.
        LoadStuff();
        LoadClickCost();
        LoadButtonScript();
        gems.LoadGems();
        item.LoadItem();
        gps.LoadGPS();
        // Offline earnings are the saved gps times the offline seconds, divided by offlineDivider.
        // For example, 10 gps, 3600 s and a divider of 2 add 18000 gold.
        gold += gps.gps * off.totalS / off.offlineDivider;

        if(item.level2Unlocked == 0 && item.level3Unlocked == 0 && item.level4Unlocked == 0)
        {
            item.level1Unlocked = 1;
        }

        // Each of the five checks, for off.h from 0 to 4, starts the same boost coroutine and
        // keeps it in coroutineF. Any other h value starts nothing.
        if (gems.BFGActive == 1 && off.h == 0)
        {
            gems.coroutineF = gems.BuyForGemsIE2();
            StartCoroutine(gems.coroutineF);
        }
        if (gems.BFGActive == 1 && off.h == 1)
        {
            gems.coroutineF = gems.BuyForGemsIE2();
            StartCoroutine(gems.coroutineF);
        }
        if (gems.BFGActive == 1 && off.h == 2)
        {
            gems.coroutineF = gems.BuyForGemsIE2();
            StartCoroutine(gems.coroutineF);
        }
        if (gems.BFGActive == 1 && off.h == 3)
        {
            gems.coroutineF = gems.BuyForGemsIE2();
            StartCoroutine(gems.coroutineF);
        }
        if (gems.BFGActive == 1 && off.h == 4)
        {
            gems.coroutineF = gems.BuyForGemsIE2();
            StartCoroutine(gems.coroutineF);
        }


        if (gems.BFG3Active == 1 && off.h == 0)
        {
            gems.coroutine3F = gems.BuyForGems3IE2();
            StartCoroutine(gems.coroutine3F);
        }
        if (gems.BFG3Active == 1 && off.h == 1)
        {
            gems.coroutine3F = gems.BuyForGems3IE2();
            StartCoroutine(gems.coroutine3F);
        }
        if (gems.BFG3Active == 1 && off.h == 2)
        {
            gems.coroutine3F = gems.BuyForGems3IE2();
            StartCoroutine(gems.coroutine3F);
        }
        if (gems.BFG3Active == 1 && off.h == 3)
        {
            gems.coroutine3F = gems.BuyForGems3IE2();
            StartCoroutine(gems.coroutine3F);
        }
        if (gems.BFG3Active == 1 && off.h == 4)
        {
            gems.coroutine3F = gems.BuyForGems3IE2();
            StartCoroutine(gems.coroutine3F);
        }

        // A StartSave of 0 means no save exists, because PlayerPrefs.GetInt returns 0 for a
        // missing key. In that case the costs and base costs are seeded, and the flag is set to 1
        // so later loads don't overwrite them.
        if (item.StartSave == 0)
        {
            item.cost = 5000;
            item.cost2 = 50000;
            item.cost3 = 250000;
            item.cost4 = 5000000;
            item.cost5 = 25000000;
            item.cost6 = 100000000;

            item.baseCost = 5000;
            item.baseCost2 = 50000;
            item.baseCost3 = 250000;
            item.baseCost4 = 5000000;
            item.baseCost5 = 25000000;
            item.baseCost6 = 100000000;
            item.StartSave = 1;
        }

        if (upg.StartSave == 0)
        {
            upg.cost = 100;
            upg.StartSave = 1;
        }

        if (gems.StartSaveGems == 0)
        {
            gems.gemsCount = 0;
            gems.StartSaveGems = 1;
        }

        // A zero here comes from a missing save key, and it would make clicks earn nothing, so
        // each of these values is reset to 1.
        if (gpc == 0)
        {
            gpc = 1;
        }

        if (multiplier == 0)
        {
            multiplier = 1;
        }

        if (goldperclick == 0)
        {
            goldperclick = 1;
        }

        if(item.smallHouseUnlocked == 1)
        {
            item.smallHouse.SetActive(true);
        }
        if (item.hugeHouseUnlocked == 1)
        {
            item.hugeHouse.SetActive(true);
        }
        if (item.mineUnlocked == 1)
        {
            item.mine.SetActive(true);
        }
        if (item.schoolUnlocked == 1)
        {
            item.school.SetActive(true);
        }
        if (item.factoryUnlocked == 1)
        {
            item.factory.SetActive(true);
        }

        if (item.smallHousePreUnlocked == 1)
        {
            item.smallHousePre.SetActive(true);
        }
        if (item.hugeHousePreUnlocked == 1)
        {
            item.hugeHousePre.SetActive(true);
        }
        if (item.minePreUnlocked == 1)
        {
            item.minePre.SetActive(true);
        }
        if (item.schoolPreUnlocked == 1)
        {
            item.schoolPre.SetActive(true);
        }
        if(item.level1Unlocked == 0)
        {
            item.BuildingsPre.SetActive(false);
        }

        if (item.smallHouseFutUnlocked == 1)
        {
            item.smallHouseFut.SetActive(true);
        }
        if (item.hugeHouseFutUnlocked == 1)
        {
            item.hugeHouseFut.SetActive(true);
        }
        if (item.mineFutUnlocked == 1)
        {
            item.mineFut.SetActive(true);
        }
        if (item.schoolFutUnlocked == 1)
        {
            item.schoolFut.SetActive(true);
        }
        if (item.factoryFutUnlocked == 1)
        {
            item.factoryFut.SetActive(true);
        }
        if (item.labolatoryFutUnlocked == 1)
        {
            item.labolatoryFut.SetActive(true);
        }

        // The level blocks run in order and each one sets all four level objects, so the highest
        // unlocked level wins. With levels 3 and 4 both set, level 4 is shown.
        if (item.level2Unlocked == 1)
        {
            item.level1.SetActive(false);
            item.level2.SetActive(true);
            item.level3.SetActive(false);
            item.level4.SetActive(false);
            item.BuildingsPre.SetActive(true);
        }
        if (item.level3Unlocked == 1)
        {
            item.level1.SetActive(false);
            item.level2.SetActive(false);
            item.level3.SetActive(true);
            item.level4.SetActive(false);
            item.trees.SetActive(false);
            // Level 3 sets nowUnlocked, which the last block uses to swap the earlier building set
            // for the current one.
            item.nowUnlocked = 1;
        }
        if (item.level4Unlocked == 1)
        {
            item.level1.SetActive(false);
            item.level2.SetActive(false);
            item.level3.SetActive(false);
            item.level4.SetActive(true);
            item.BuildingsFut.SetActive(true);
            item.trees.SetActive(false);
            item.clouds.SetActive(false);
        }

        if (item.nowUnlocked == 1)
        {
            item.BuildingsPre.SetActive(false);
            item.BuildingsNow.SetActive(true);
        }
    }

    void Update()
    {
        goldDisplay.text = "$ " + CurrencyConventer.Instance.GetCurrencyIntoString(Mathf.Round(gold));
        // gpc is derived here rather than saved, so Clicked uses the current gems.twixgpc factor.
        gpc = goldperclick * gems.twixgpc;
        multiplierText.text = "x" + multiplier;

        // Progress is written every frame, so the last frame before exit holds the saved state.
        // The keys startSave and StartSave differ by case and belong to upg and item respectively.
        PlayerPrefs.SetFloat("gold", gold);
        PlayerPrefs.SetInt("goldperclick", goldperclick);
        PlayerPrefs.SetInt("gems", gems.gemsCount);
        PlayerPrefs.SetFloat("upgcost", upg.cost);
        PlayerPrefs.SetInt("upgcount", upg.count);
        PlayerPrefs.SetInt("clickPower", upg.clickPower);
        PlayerPrefs.SetInt("startSave", upg.StartSave);
        PlayerPrefs.SetInt("StartSave", item.StartSave);
        PlayerPrefs.SetInt("FBGems", buttsc.gemsForFB);
        if (multiplier > 3)
        {
            multiplier = 3;
        }

        if (isMultiplierActive == true)
        {
            StopCoroutine(isMultiplierFalse());
        }
        if (item.level4Unlocked == 0)
        {
            item.item6red.SetActive(true);
            item.item6white.SetActive(false);
        }
        else
        {
            item.item6red.SetActive(false);
            item.item6white.SetActive(true);
        }
    }

    public void LoadClickCost()
    {
        // Reads back the keys that Update writes. PlayerPrefs keys are case sensitive, so
        // startSave and StartSave stay separate.
        upg.cost = PlayerPrefs.GetFloat("upgcost");
        upg.count = PlayerPrefs.GetInt("upgcount");
        upg.clickPower = PlayerPrefs.GetInt("clickPower");
        upg.StartSave = PlayerPrefs.GetInt("startSave");
        item.StartSave = PlayerPrefs.GetInt("StartSave");
    }

    public void Clicked()
    {
        // Gold gained is gpc times multiplier; for example, a gpc of 2 at a multiplier of 1.5 adds
        // 3.
        gold += gpc * multiplier;

        // Only one Multiplier coroutine runs at a time, so steady clicking raises the multiplier
        // by 0.1 about every 3 seconds.
        if(isMultiplierActive == false)
        {
            StartCoroutine(Multiplier());
        }

        // A reset timer starts on every click. Each timer can set multiplier back to 1 about 5
        // seconds later if no Multiplier coroutine is running when it checks.
        StartCoroutine(isMultiplierFalse());

        Instantiate(coin);

        Debug.Log("Multiplier: " + multiplier);
    }

    public IEnumerator Multiplier()
    {
        isMultiplierActive = true;
        yield return new WaitForSeconds(3f);
        isMultiplierActive = false;
        multiplier += 0.1f;
    }

    /// <summary>
    /// After 4 seconds, checks whether the combo is still growing. If it is not, it waits 1 more
    /// second and resets multiplier to 1.
    /// </summary>
    public IEnumerator isMultiplierFalse()
    {
        yield return new WaitForSeconds(4f);
        if (!isMultiplierActive)
        {
            yield return new WaitForSeconds(1f);
            multiplier = 1;
        }
    }

    public IEnumerator isClickedTrue()
    {
        isClicked = true;
        yield return new WaitForSeconds(1f);
        isClicked = false;
    }
    
     public void LoadStuff()
     {
         gold = PlayerPrefs.GetFloat("gold");
         goldperclick = PlayerPrefs.GetInt("goldperclick");
     }

    public void LoadButtonScript()
    {
        buttsc.gemsForFB = PlayerPrefs.GetInt("FBGems");
    }
}
