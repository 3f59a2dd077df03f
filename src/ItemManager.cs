/*
 * Runs a six-item shop whose purchases place buildings in one of three building sets
 * (BuildingsPre, BuildingsNow, BuildingsFut) and switch between four level objects. Each
 * PurchasedItemLevelN method spends Click's gold, raises that item's count and reprices it from
 * its base cost. It then reads the integer flags to decide which building or level to show. Items
 * five and six can also change the active set and reset every count. Update shows the six prices
 * and writes all counts, costs and flags to PlayerPrefs every frame, and LoadItem reads the same
 * keys back, so the two lists must stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour
{
    /// <summary>
    /// Price labels for items one to six, in order; Update writes cost through cost6 into them
    /// every frame.
    /// </summary>
    public Text itemInfo;
    public Text itemInfo2;
    public Text itemInfo3;
    public Text itemInfo4;
    public Text itemInfo5;
    public Text itemInfo6;

    public GameObject item6white;
    public GameObject item6red;

    /// <summary>
    /// Its gold balance is what every purchase compares against the price and then reduces.
    /// </summary>
    public Click click;

    /// <summary>
    /// The purchase methods switch between these four level objects; each levelNUnlocked field is
    /// used as a 0/1 flag and saved under the key "levelN".
    /// </summary>
    public GameObject level1;
    public int level1Unlocked = 0;
    public GameObject level2;
    public int level2Unlocked = 0;
    public GameObject level3;
    public int level3Unlocked = 0;
    public GameObject level4;
    public int level4Unlocked = 0;

    ///////////car
    public int nowUnlocked = 0;
    /// <summary>
    /// Together with nowUnlocked above, these flags belong to the BuildingsNow set: each becomes 1
    /// when its item is bought while nowUnlocked is 1 and spaceUnlocked is 0, and items five and
    /// six set them back to 0 when they change set.
    /// </summary>
    public int smallHouseUnlocked = 0;
    public int hugeHouseUnlocked = 0;
    public int mineUnlocked = 0;
    public int schoolUnlocked = 0;
    public int factoryUnlocked = 0;
    public GameObject BuildingsNow;
    public GameObject clouds;

    public GameObject parachute;

    public GameObject smallHouse;
    public GameObject hugeHouse;
    public GameObject mine;
    public GameObject school;
    public GameObject factory;

    ///////////pre
    public int preUnlocked = 0;
    /// <summary>
    /// Flags for the BuildingsPre buildings; items five and six clear them, together with
    /// preUnlocked, when they change set.
    /// </summary>
    public int smallHousePreUnlocked = 0;
    public int hugeHousePreUnlocked = 0;
    public int minePreUnlocked = 0;
    public int schoolPreUnlocked = 0;

    public GameObject trees;

    public GameObject BuildingsPre;
    public GameObject smallHousePre;
    public GameObject hugeHousePre;
    public GameObject minePre;
    public GameObject schoolPre;

    ///////////fut
    public int spaceUnlocked = 0;
    /// <summary>
    /// Once spaceUnlocked above is 1, items one to six place their BuildingsFut building and set
    /// the matching flag here.
    /// </summary>
    public int smallHouseFutUnlocked = 0;
    public int hugeHouseFutUnlocked = 0;
    public int mineFutUnlocked = 0;
    public int schoolFutUnlocked = 0;
    public int factoryFutUnlocked = 0;
    public int labolatoryFutUnlocked = 0;

    public GameObject BuildingsFut;
    public GameObject smallHouseFut;
    public GameObject hugeHouseFut;
    public GameObject mineFut;
    public GameObject schoolFut;
    public GameObject factoryFut;
    public GameObject labolatoryFut;

    /// <summary>
    /// Current price of each item, shown and saved every frame; a purchase replaces it with
    /// Mathf.Round(baseCost * 1.15^count).
    /// </summary>
    public float cost;
    public float cost2;
    public float cost3;
    public float cost4;
    public float cost5;
    public float cost6;

    public int tickValue;
    public int tickValue2;
    public int tickValue3;
    public int tickValue4;
    public int tickValue5;
    public int tickValue6;

    /// <summary>
    /// Number of purchases of each item, used as the exponent of its price; items five and six
    /// reset all six to 0 when they change set.
    /// </summary>
    public int count;
    public int count2;
    public int count3;
    public int count4;
    public int count5;
    public int count6;

    public string itemName;

    /// <summary>
    /// Starting price of each building, copied from the inspector value of cost in Awake.
    /// </summary>
    public float baseCost;
    public float baseCost2;
    public float baseCost3;
    public float baseCost4;
    public float baseCost5;
    public float baseCost6;
    public int StartSave = 0;
    public int canFactoryBuy = 0;

    /// <summary>
    /// Captures the inspector prices before anything overwrites cost: Awake runs before Offline's
    /// OnApplicationPause(false) loads the saved costs. Every later price is baseCost * 1.15^count,
    /// so a base taken from a loaded or raised cost would compound the increase twice.
    /// </summary>
    void Awake()
    {
        baseCost = cost;
        baseCost2 = cost2;
        baseCost3 = cost3;
        baseCost4 = cost4;
        baseCost5 = cost5;
        baseCost6 = cost6;
    }

    /// <summary>
    /// Saves the whole shop state every frame, so what LoadItem later reads is at most one frame
    /// old; each key written here must match the one LoadItem reads.
    /// </summary>
    void Update() 
    {
        itemInfo.text = "$ " + CurrencyConventer.Instance.GetCurrencyIntoString(cost,false);
        itemInfo2.text = "$ " + CurrencyConventer.Instance.GetCurrencyIntoString(cost2, false);
        itemInfo3.text = "$ " + CurrencyConventer.Instance.GetCurrencyIntoString(cost3, false);
        itemInfo4.text = "$ " + CurrencyConventer.Instance.GetCurrencyIntoString(cost4, false);
        itemInfo5.text = "$ " + CurrencyConventer.Instance.GetCurrencyIntoString(cost5, false);
        itemInfo6.text = "$ " + CurrencyConventer.Instance.GetCurrencyIntoString(cost6, false);
        PlayerPrefs.SetFloat("cost", cost);
        PlayerPrefs.SetFloat("cost2", cost2);
        PlayerPrefs.SetFloat("cost3", cost3);
        PlayerPrefs.SetFloat("cost4", cost4);
        PlayerPrefs.SetFloat("cost5", cost5);
        PlayerPrefs.SetFloat("cost6", cost6);
        PlayerPrefs.SetInt("count", count);
        PlayerPrefs.SetInt("count2", count2);
        PlayerPrefs.SetInt("count3", count3);
        PlayerPrefs.SetInt("count4", count4);
        PlayerPrefs.SetInt("count5", count5);
        PlayerPrefs.SetInt("count6", count6);
        PlayerPrefs.SetInt("StartSave", StartSave);

        PlayerPrefs.SetInt("level1", level1Unlocked);
        PlayerPrefs.SetInt("level2", level2Unlocked);
        PlayerPrefs.SetInt("level3", level3Unlocked);
        PlayerPrefs.SetInt("level4", level4Unlocked);

        /////////car
        PlayerPrefs.SetInt("sHU", smallHouseUnlocked);
        PlayerPrefs.SetInt("hHU", hugeHouseUnlocked);
        PlayerPrefs.SetInt("mU", mineUnlocked);
        PlayerPrefs.SetInt("sU", schoolUnlocked);
        PlayerPrefs.SetInt("fU", factoryUnlocked);
        PlayerPrefs.SetInt("nU", nowUnlocked);
        ////////pre
        PlayerPrefs.SetInt("sHPU", smallHousePreUnlocked);
        PlayerPrefs.SetInt("hHPU", hugeHousePreUnlocked);
        PlayerPrefs.SetInt("mPU", minePreUnlocked);
        PlayerPrefs.SetInt("sPU", schoolPreUnlocked);
        PlayerPrefs.SetInt("pU", preUnlocked);
        ////////fut
        PlayerPrefs.SetInt("sHFU", smallHouseFutUnlocked);
        PlayerPrefs.SetInt("hHFU", hugeHouseFutUnlocked);
        PlayerPrefs.SetInt("mFU", mineFutUnlocked);
        PlayerPrefs.SetInt("sFU", schoolFutUnlocked);
        PlayerPrefs.SetInt("fFU", factoryFutUnlocked);
        PlayerPrefs.SetInt("lFU", labolatoryFutUnlocked);
        PlayerPrefs.SetInt("spU", spaceUnlocked);
        Debug.Log("UPDATE");
    }

    /// <summary>
    /// Restores every field Update saves, from the same keys; Offline calls it when the app
    /// resumes. A key that was never written reads back as 0. It only sets fields: no GameObject is
    /// shown or hidden here.
    /// </summary>
    public void LoadItem()
    {
        cost = PlayerPrefs.GetFloat("cost");
        cost2 = PlayerPrefs.GetFloat("cost2");
        cost3 = PlayerPrefs.GetFloat("cost3");
        cost4 = PlayerPrefs.GetFloat("cost4");
        cost5 = PlayerPrefs.GetFloat("cost5");
        cost6 = PlayerPrefs.GetFloat("cost6");
        count = PlayerPrefs.GetInt("count");
        count2 = PlayerPrefs.GetInt("count2");
        count3 = PlayerPrefs.GetInt("count3");
        count4 = PlayerPrefs.GetInt("count4");
        count5 = PlayerPrefs.GetInt("count5");
        count6 = PlayerPrefs.GetInt("count6");
        StartSave = PlayerPrefs.GetInt("StartSave");
        level1Unlocked = PlayerPrefs.GetInt("level1");
        level2Unlocked = PlayerPrefs.GetInt("level2");
        level3Unlocked = PlayerPrefs.GetInt("level3");
        level4Unlocked = PlayerPrefs.GetInt("level4");
        smallHouseUnlocked = PlayerPrefs.GetInt("sHU");
        hugeHouseUnlocked = PlayerPrefs.GetInt("hHU");
        mineUnlocked = PlayerPrefs.GetInt("mU");
        schoolUnlocked = PlayerPrefs.GetInt("sU");
        factoryUnlocked = PlayerPrefs.GetInt("fU");
        nowUnlocked = PlayerPrefs.GetInt("nU");
        //pre
        smallHousePreUnlocked = PlayerPrefs.GetInt("sHPU");
        hugeHousePreUnlocked = PlayerPrefs.GetInt("hHPU");
        minePreUnlocked = PlayerPrefs.GetInt("mPU");
        schoolPreUnlocked = PlayerPrefs.GetInt("sPU");
        preUnlocked = PlayerPrefs.GetInt("pU");
        //fut
        smallHouseFutUnlocked = PlayerPrefs.GetInt("sHFU");
        hugeHouseFutUnlocked = PlayerPrefs.GetInt("hHFU");
        mineFutUnlocked = PlayerPrefs.GetInt("mFU");
        schoolFutUnlocked = PlayerPrefs.GetInt("sFU");
        factoryFutUnlocked = PlayerPrefs.GetInt("fFU");
        labolatoryFutUnlocked = PlayerPrefs.GetInt("lFU");
        spaceUnlocked = PlayerPrefs.GetInt("spU");
        Debug.Log("LOAD");
    }

    /// <summary>
    /// Buys item one; when gold is short nothing changes. The check uses the current cost and the
    /// new price uses the new count: with baseCost 100, the first buy costs 100 and sets cost to
    /// round(100 * 1.15) = 115, and the second sets round(100 * 1.3225) = 132.
    /// </summary>
    public void PurchasedItemLevel1()
    {
        if (click.gold >= cost)
        {
            click.gold -= cost;
            count = count + 1;
            cost = Mathf.Round(baseCost * Mathf.Pow(1.15f, count));

            // The era checks pick one building set: spaceUnlocked 1 means BuildingsFut, otherwise
            // nowUnlocked 1 means BuildingsNow, otherwise the BuildingsPre branches below apply.
            if (nowUnlocked == 1 && spaceUnlocked == 0)
            {
                smallHouse.SetActive(true);
                smallHouseUnlocked = 1;
            }

            if (spaceUnlocked == 1)
            {
                smallHouseFut.SetActive(true);
                smallHouseFutUnlocked = 1;
            }

            // In the BuildingsPre set the small house appears only while level1Unlocked is 1; this
            // method never raises that flag itself.
            if (level1Unlocked == 1 && nowUnlocked == 0 && spaceUnlocked == 0)
            {
                smallHousePre.SetActive(true);
                smallHousePreUnlocked = 1;
            }

            // While level2Unlocked is 1 in the BuildingsPre set, each purchase makes level2 the
            // only one of the four levels shown.
            if (level2Unlocked == 1 && nowUnlocked == 0 && spaceUnlocked == 0)
            {
                level1.SetActive(false);
                level2.SetActive(true);
                level3.SetActive(false);
                level4.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same pricing rule as item one; every branch that places a building in the BuildingsNow or
    /// BuildingsFut set, and the level2 branch, also clears level1Unlocked.
    /// </summary>
    public void PurchasedItemLevel2()
    {
        if (click.gold >= cost2)
        {

            click.gold -= cost2;
            count2 = count2 + 1;
            cost2 = Mathf.Round(baseCost2 * Mathf.Pow(1.15f, count2));

            if (nowUnlocked == 1 && spaceUnlocked == 0)
            {
                hugeHouse.SetActive(true);
                hugeHouseUnlocked = 1;
                level1Unlocked = 0;
            }

            if (spaceUnlocked == 1)
            {
                hugeHouseFut.SetActive(true);
                hugeHouseFutUnlocked = 1;
                level1Unlocked = 0;
            }

            // The two branches above may have just cleared level1Unlocked, but they run only when
            // nowUnlocked or spaceUnlocked is 1, which this condition excludes.
            if (level1Unlocked == 1 && nowUnlocked == 0 && spaceUnlocked == 0)
            {
                hugeHousePre.SetActive(true);
                hugeHousePreUnlocked = 1;
            }

            if (level2Unlocked == 1 && nowUnlocked == 0 && spaceUnlocked == 0)
            {
                level1.SetActive(false);
                level2.SetActive(true);
                level3.SetActive(false);
                level4.SetActive(false);
                level1Unlocked = 0;
            }
        }
    }

    /// <summary>
    /// Places the mine in whichever set is active, and advances from level1 to level2 while still
    /// in the BuildingsPre set.
    /// </summary>
    public void PurchasedItemLevel3()
    {
        if (click.gold >= cost3)
        {

            click.gold -= cost3;
            count3 = count3 + 1;
            cost3 = Mathf.Round(baseCost3 * Mathf.Pow(1.15f, count3));
            if (nowUnlocked == 1 && spaceUnlocked == 0)
            {
                mine.SetActive(true);
                mineUnlocked = 1;
                level1Unlocked = 0;
            }

            if (spaceUnlocked == 1)
            {
                mineFut.SetActive(true);
                mineFutUnlocked = 1;
                level1Unlocked = 0;
            }

            // This sits outside every era check, so minePre is shown and minePreUnlocked becomes 1
            // on every purchase of item three.
            minePre.SetActive(true);
            minePreUnlocked = 1;

            // Moves from level1 to level2 and sets level2Unlocked, so this block runs only while
            // that flag is still 0.
            if (level2Unlocked == 0 && nowUnlocked == 0 && spaceUnlocked == 0)
            {
                level2.SetActive(true);
                level1.SetActive(false);
                level2Unlocked = 1;
                level1Unlocked = 0;
            }

            // level3Unlocked and level4Unlocked are raised only by items five and six; once one is
            // 1, each purchase keeps that level the only one shown, and level4 also hides the
            // trees.
            if (level3Unlocked == 1)
            {
                level1.SetActive(false);
                level2.SetActive(false);
                level3.SetActive(true);
                level4.SetActive(false);
                level1Unlocked = 0;
            }

            if (level4Unlocked == 1)
            {
                level1.SetActive(false);
                level2.SetActive(false);
                level3.SetActive(false);
                level4.SetActive(true);
                trees.SetActive(false);
                level1Unlocked = 0;
            }
        }
    }

    /// <summary>
    /// Follows item three with the school: schoolPre is shown on every purchase, then the same
    /// level2 advance and level re-selection run. Unlike item three, the level3 branch here also
    /// hides the trees and is skipped once spaceUnlocked is 1.
    /// </summary>
    public void PurchasedItemLevel4()
    {
        if (click.gold >= cost4)
        {

            click.gold -= cost4;
            count4 = count4 + 1;
            cost4 = Mathf.Round(baseCost4 * Mathf.Pow(1.15f, count4));

            schoolPre.SetActive(true);
            schoolPreUnlocked = 1;

            if (level2Unlocked == 0 && nowUnlocked == 0 && spaceUnlocked == 0)
            {
                level2.SetActive(true);
                level1.SetActive(false);
                level2Unlocked = 1;
                level1Unlocked = 0;
            }

            if (level3Unlocked == 1 && spaceUnlocked == 0)
            {
                level1.SetActive(false);
                level2.SetActive(false);
                level3.SetActive(true);
                level4.SetActive(false);
                trees.SetActive(false);
                level1Unlocked = 0;
            }

            if (level4Unlocked == 1)
            {
                level1.SetActive(false);
                level2.SetActive(false);
                level3.SetActive(false);
                level4.SetActive(true);
                trees.SetActive(false);
                level1Unlocked = 0;
            }

            if (nowUnlocked == 1 && spaceUnlocked == 0)
            {
                school.SetActive(true);
                schoolUnlocked = 1;
            }

            if (spaceUnlocked == 1)
            {
                schoolFut.SetActive(true);
                schoolFutUnlocked = 1;
            }
        }
    }

    /// <summary>
    /// Buys item five; its first purchase while neither later set is active moves the game to
    /// level3 and the BuildingsNow set.
    /// </summary>
    public void PurchasedItemLevel5()
    {
        if (click.gold >= cost5)
        {
           
            click.gold -= cost5;
            count5 = count5 + 1;
            cost5 = Mathf.Round(baseCost5 * Mathf.Pow(1.15f, count5));
            // Change of set: all building flags and counts return to 0, but cost through cost6
            // keep their raised values until that item is bought again. With baseCost 100 and an
            // earlier count of 4, the price stays at round(174.9) = 175, and the next purchase
            // then sets round(100 * 1.15) = 115.
            if (level3Unlocked == 0 && nowUnlocked == 0 && spaceUnlocked == 0)
            {
                level1.SetActive(false);
                level2.SetActive(false);
                level3.SetActive(true);
                trees.SetActive(false);
                BuildingsPre.SetActive(false);

                BuildingsNow.SetActive(true);
                preUnlocked = 0;
                nowUnlocked = 1;
                level1Unlocked = 0;
                level2Unlocked = 0;
                level3Unlocked = 1;
                level4Unlocked = 0;
                smallHouseUnlocked = 0;
                hugeHouseUnlocked = 0;
                mineUnlocked = 0;
                schoolUnlocked = 0;
                factoryUnlocked = 0;
                smallHousePreUnlocked = 0;
                hugeHousePreUnlocked = 0;
                minePreUnlocked = 0;
                schoolPreUnlocked = 0;
                count = 0;
                count2 = 0;
                count3 = 0;
                count4 = 0;
                count5 = 0;
                count6 = 0;
            }

            // Checked after the change of set above, so the purchase that enters the BuildingsNow
            // set already sees level3Unlocked and nowUnlocked at 1 and places the factory as well.
            if (level3Unlocked == 1 && nowUnlocked == 1)
            {
                factory.SetActive(true);
                factoryUnlocked = 1;
                BuildingsPre.SetActive(false);
                BuildingsNow.SetActive(true);
            }

            // level4Unlocked is 1 only after item six has moved to the BuildingsFut set; each
            // purchase then keeps level4 shown.
            if (level4Unlocked == 1)
            {
                level1.SetActive(false);
                level2.SetActive(false);
                level3.SetActive(false);
                trees.SetActive(false);
                level4.SetActive(true);
            }

            if (spaceUnlocked == 1)
            {
                factoryFut.SetActive(true);
                factoryFutUnlocked = 1;
            }
        }
    }

    /// <summary>
    /// Buys item six; its first purchase while spaceUnlocked is 0 moves the game to level4 and the
    /// BuildingsFut set.
    /// </summary>
    public void PurchasedItemLevel6()
    {
        if (click.gold >= cost6)
        {
    
            click.gold -= cost6;
            count6 = count6 + 1;
            cost6 = Mathf.Round(baseCost6 * Mathf.Pow(1.15f, count6));
            // Unlike item five, this does not check nowUnlocked, so it can move straight from the
            // BuildingsPre set. It hides the clouds and sets spaceUnlocked, which from then on
            // sends items one to five to their BuildingsFut branches. The Fut building flags are
            // left as they are.
            if (level4Unlocked == 0 && spaceUnlocked == 0)
            {
                level1.SetActive(false);
                level2.SetActive(false);
                level3.SetActive(false);
                level4.SetActive(true);
                trees.SetActive(false);

                BuildingsPre.SetActive(false);
                BuildingsNow.SetActive(false);
                BuildingsFut.SetActive(true);

                preUnlocked = 0;
                nowUnlocked = 0;
                spaceUnlocked = 1;
                level1Unlocked = 0;
                level2Unlocked = 0;
                level3Unlocked = 0;
                level4Unlocked = 1;
                smallHouseUnlocked = 0;
                hugeHouseUnlocked = 0;
                mineUnlocked = 0;
                schoolUnlocked = 0;
                factoryUnlocked = 0;
                clouds.SetActive(false);
                smallHousePreUnlocked = 0;
                hugeHousePreUnlocked = 0;
                minePreUnlocked = 0;
                schoolPreUnlocked = 0;
                count = 0;
                count2 = 0;
                count3 = 0;
                count4 = 0;
                count5 = 0;
                count6 = 0;
            }

            // True right after the change of set above, so the purchase that enters the
            // BuildingsFut set also places the laboratory.
            if (level4Unlocked == 1 && spaceUnlocked == 1)
            {
                labolatoryFut.SetActive(true);
                labolatoryFutUnlocked = 1;
                BuildingsPre.SetActive(false);
                BuildingsNow.SetActive(false);
            }
        }
    }
}
