/*
 * Credits gold for the time the app spent paused. On pause it stores the current time in
 * PlayerPrefs. On resume it reloads the saved state of the gold, click, gem and item components,
 * then measures the time since that stamp. It adds gps.gps times the elapsed seconds, divided by
 * offlineDivider, to Click's gold while a welcome panel shows the time away and the amount.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Offline : MonoBehaviour
{
    public GoldPerSecond gps;
    public Click click;
    public ItemManager item;
    public Gems gems;

    /// <summary>
    /// 5 normally and 4 while gems.BFG4Active is nonzero; Start and Update both recompute it, so an
    /// inspector value does not last.
    /// </summary>
    public int offlineDivider = 5;

    public GameObject Welcome;

    public Text offlineTime;
    public Text earnedGold;

    private DateTime currentDate;

    public int difference2;

    public int s;
    public int m;
    public int h;
    public int d;
    public int totalS;
    public long earnedMoney;
    public long totalS2;

    void Start() 
    {
        if (gems.BFG4Active == 0)
        {
            offlineDivider = 5;
        }
        else
        {
            offlineDivider = 4;
        }
    }

    void Update()
    {
        if (gems.BFG4Active == 0)
        {
            offlineDivider = 5;
        }
        else
        {
            offlineDivider = 4;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == true)
        {
            // ToBinary keeps the DateTime kind, so FromBinary on resume rebuilds the same moment.
            PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
            print("Saveing this date to prefs " + DateTime.Now.ToBinary().ToString());
            s = 0;
            m = 0;
            h = 0;
            d = 0;
            totalS = 0;
            return;
        }
        if (pauseStatus == false)
        {
            gps.LoadGPS();
            click.LoadStuff();
            click.LoadClickCost();
            click.LoadButtonScript();
            gems.LoadGems();
            item.LoadItem();
            gps.LoadGPS();

            currentDate = DateTime.Now;
            // With no saved stamp the default is the current time, which gives a zero difference
            // and no gold.
            DateTime oldDate = DateTime.FromBinary(
                Convert.ToInt64(PlayerPrefs.GetString("sysString", currentDate.ToBinary().ToString())));
            Debug.Log("Old Date: " + oldDate);

            TimeSpan difference = currentDate.Subtract(oldDate);
            // A clock set back since the pause counts as no time away, so no gold is taken.
            if (difference < TimeSpan.Zero)
            {
                difference = TimeSpan.Zero;
            }
            Debug.Log("Diff: " + difference);

            // s, m, h and d are the span's parts for display, while totalS2 holds the whole
            // seconds, truncated. Example: 1 h 2 min away gives 3720 seconds; with gps.gps 10 and
            // divider 5 that credits 37200 / 5 = 7440.
            s = difference.Seconds;
            m = difference.Minutes;
            h = difference.Hours;
            d = difference.Days;
            totalS = (int)difference.TotalSeconds;
            totalS2 = (int)difference.TotalSeconds;

            Debug.Log("GPS: " + gps.gps);

            Welcome.SetActive(true);

            Debug.Log("TotalS: " + totalS2);
            Debug.Log("WTF IS THIS?: " + (gps.gps * totalS2));
            earnedMoney = gps.gps * totalS2 / offlineDivider;

            offlineTime.text = d.ToString()+ "d " + h + "h " + m + "m " + s + "s";
            earnedGold.text ="$ " + CurrencyConventer.Instance.GetCurrencyIntoString(earnedMoney, false);

            click.gold = click.gold + gps.gps * totalS2 / offlineDivider;
        }
    }
}
