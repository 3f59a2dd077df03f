/*
 * Keeps the parachute button clickable by forcing it interactable on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonInteractable : MonoBehaviour
{
    public Button parachuteButton;

    void Update()
    {
        parachuteButton.interactable = true;
    }
}
