/*
 * Shows the static looping flag of Switch3DController on this object's button: each click rewrites
 * the first Text found on this object or its children to "Looping: ON" or "Looping: OFF".
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

public class LoopButtonController : MonoBehaviour
{
    Button myButton;

    void OnEnable()
    {
        myButton = GetComponent<Button>();
        myButton.onClick.AddListener(ChangeText);
    }

    void OnDisable()
    {
        // Pairs with the AddListener in OnEnable, so disabling and re-enabling the object never
        // stacks duplicate ChangeText listeners.
        myButton.onClick.RemoveListener(ChangeText);
    }

    void ChangeText()
    {
        if (Switch3DController.viewLoopingActive == true)
        {
            Debug.Log("ButtonController: viewLoopingActive == true");
            GetComponentInChildren<Text>().text = "Looping: ON";
        }
        else
        {
            Debug.Log("ButtonController: viewLoopingActive == false");
            GetComponentInChildren<Text>().text = "Looping: OFF";
        }
    }
}
