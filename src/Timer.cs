/*
 * Locks a button behind a wait of msToWait milliseconds that lasts across restarts. ButtonClick
 * stores the click time as DateTime ticks in PlayerPrefs and disables the button. While the button
 * is disabled, Update counts down on its label until isButtonReady reports that the wait is over,
 * then re-enables it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text buttonTextTimer;
    public Button buttonTimer;

    ulong lastButtonClick;
    public float msToWait = 5000;

    void Start()
    {
        // The default "0" makes the elapsed time very large, so on a first run the button starts
        // ready.
        lastButtonClick = ulong.Parse(PlayerPrefs.GetString("LastButtonClick", "0"));

        if (!isButtonReady())
        {
            buttonTimer.interactable = false;
        }
    }

    void Update()
    {
        if (!buttonTimer.IsInteractable())
        {
            if (isButtonReady())
            {
                buttonTextTimer.color = Color.green;
                buttonTimer.interactable = true;
            }
            else
            {
                ulong elapsedTicks = (ulong)DateTime.Now.Ticks - lastButtonClick;
                ulong elapsedMs = elapsedTicks / TimeSpan.TicksPerMillisecond;
                // With msToWait 5000 and 2000 ms elapsed, this gives 3, shown as "00m 03s".
                float secondsLeft = (msToWait - elapsedMs) / 1000;

                buttonTextTimer.color = Color.red;

                string result = string.Empty;
                result += ((int)secondsLeft / 60).ToString("00") + "m ";
                result += (secondsLeft % 60).ToString("00") + "s";
                buttonTextTimer.text = result;
            }
        }
    }
    
    public void ButtonClick()
    {
        lastButtonClick = (ulong)DateTime.Now.Ticks;
        PlayerPrefs.SetString("LastButtonClick", lastButtonClick.ToString());
        buttonTimer.interactable = false;
    }

    /// <summary>
    /// When it returns true it also sets the ready label and colour, so a plain check changes the
    /// text.
    /// </summary>
    bool isButtonReady()
    {
        ulong elapsedTicks = (ulong)DateTime.Now.Ticks - lastButtonClick;
        ulong elapsedMs = elapsedTicks / TimeSpan.TicksPerMillisecond;
        float secondsLeft = (msToWait - elapsedMs) / 1000;

        if (secondsLeft < 0)
        {
            buttonTextTimer.text = "Ad is ready!";
            buttonTextTimer.color = Color.green;
            return true;
        }
        return false;
    }
}
