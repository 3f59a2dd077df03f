/*
 * Formats large amounts as short strings with three decimals and a magnitude letter. Callers reach
 * it through a single static instance that the first Awake registers.
 */
using UnityEngine;

public class CurrencyConventer : MonoBehaviour
{
    private static CurrencyConventer instance;

    public static CurrencyConventer Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        CreateInstance();
    }
    /// <summary>
    /// Only the first instance to wake is kept; later ones leave Instance unchanged. Instance is
    /// null until some Awake has run.
    /// </summary>
    private void CreateInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Thresholds are checked from the largest down, so the first match picks the unit: 1234567
    /// gives 1.234567, shown as 1.235 M. Values below 1000 are printed without formatting.
    /// </summary>
    public string GetCurrencyIntoString(float valueToConvert, bool currencyPerSec = false)
    {
        string currencyText;

        if(valueToConvert >= 1000000000000000000)
        {
            currencyText = (valueToConvert / 1000000000000000000).ToString("f3")+ " E";
        }

        else if (valueToConvert >= 1000000000000000)
        {
            currencyText = (valueToConvert / 1000000000000000).ToString("f3") + " P";
        }

        else if (valueToConvert >= 1000000000000)
        {
            currencyText = (valueToConvert / 1000000000000).ToString("f3") + " T";
        }

        else if (valueToConvert >= 1000000000)
        {
            currencyText = (valueToConvert / 1000000000).ToString("f3") + " G";
        }

        else if (valueToConvert >= 1000000)
        {
            currencyText = (valueToConvert / 1000000).ToString("f3") + " M";
        }

        else if (valueToConvert >= 1000)
        {
            currencyText = (valueToConvert / 1000).ToString("f3") + " K";
        }

        else
        {
            currencyText = string.Empty + valueToConvert;
        }
        // Adds an optional per-second suffix. GoldPerSecond passes false and appends its own.
        if (currencyPerSec)
        {
            currencyText += " /SEC";
        }

        return currencyText;
    }
}
