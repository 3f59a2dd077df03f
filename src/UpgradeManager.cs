using UnityEngine;

/// <summary>
/// The tap upgrade: its price, how many were bought and the power they add. Click seeds the price
/// once, loads these at start and saves them every frame.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
    public float cost;
    public int count;
    public int clickPower;
    public int StartSave;
}
