/*
 * Computes gold per second from item counts each frame, shows it and adds that frame's share to
 * Click.gold. It also saves gps so the next start can use it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldPerSecond : MonoBehaviour
{
    public Text gpsText;
    public float updateTime = 0f;
    public Click click;
    public int gps;
    public ItemManager im;
    public Gems gems;
    public float twix;

    void Start()
    {
        LoadGPS();
        Debug.Log("GPS ONLINE: " + gps);
    }

    void Update()
    {
        twix = gems.twix;
        updateTime = Time.deltaTime;

        gps = im.count6 * im.tickValue6 
            + im.count5 * im.tickValue5 
            + im.count4 * im.tickValue4 
            + im.count3 * im.tickValue3 
            + im.count2 * im.tickValue2 
            + im.count * im.tickValue;

        gpsText.text = CurrencyConventer.Instance.GetCurrencyIntoString(gps * twix, false) + "/sec";
        // Scaling by deltaTime keeps income per second the same at any frame rate. For example, 10
        // gps, a twix of 2 and a 0.02 s frame add 0.4 gold.
        click.gold += gps * twix * updateTime;

        PlayerPrefs.SetInt("gps", gps);
    }

    public void LoadGPS()
    {
        gps = PlayerPrefs.GetInt("gps");
    }

}
