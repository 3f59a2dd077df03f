using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the gem balance and the gem-bought boosts. twix scales gold per second and twixgpc the
/// gold per tap; both stay 1 while no boost runs. The flags are saved every frame, so a boost that
/// was running is resumed by Click.Start.
/// </summary>
public class Gems : MonoBehaviour
{
    public Text gemsCountText;
    public int gemsCount;
    public int StartSaveGems;
    public int BFGActive;
    public int BFG3Active;
    public int BFG4Active;
    public float twix = 1;
    public int twixgpc = 1;

    /// <summary>
    /// How long a boost lasts, in seconds.
    /// </summary>
    public float boostTime;

    public IEnumerator coroutineF;
    public IEnumerator coroutine3F;

    void Update()
    {
        gemsCountText.text = gemsCount.ToString();
        // gemsCount itself is saved as "gems" by Click.Update.
        PlayerPrefs.SetInt("StartSaveGems", StartSaveGems);
        PlayerPrefs.SetInt("BFGActive", BFGActive);
        PlayerPrefs.SetInt("BFG3Active", BFG3Active);
        PlayerPrefs.SetInt("BFG4Active", BFG4Active);
    }

    public void LoadGems()
    {
        gemsCount = PlayerPrefs.GetInt("gems");
        StartSaveGems = PlayerPrefs.GetInt("StartSaveGems");
        BFGActive = PlayerPrefs.GetInt("BFGActive");
        BFG3Active = PlayerPrefs.GetInt("BFG3Active");
        BFG4Active = PlayerPrefs.GetInt("BFG4Active");
    }

    /// <summary>
    /// Doubles gold per second for boostTime, then clears the boost.
    /// </summary>
    public IEnumerator BuyForGemsIE2()
    {
        twix = 2;
        yield return new WaitForSeconds(boostTime);
        twix = 1;
        BFGActive = 0;
    }

    /// <summary>
    /// Doubles gold per tap for boostTime, then clears the boost.
    /// </summary>
    public IEnumerator BuyForGems3IE2()
    {
        twixgpc = 2;
        yield return new WaitForSeconds(boostTime);
        twixgpc = 1;
        BFG3Active = 0;
    }
}
