/*
 * Shows the static view flag of Switch3DController on this object's button: each click rewrites
 * the first Text found on this object or its children to name the active view, 3D or 2D.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

public class ViewButtonController : MonoBehaviour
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
        if (Switch3DController._3DViewActive == true)
        {
            Debug.Log("ButtonController: _3DViewActive == true");
            GetComponentInChildren<Text>().text = "3D-view ACTIVE";
        }
        else
        {
            Debug.Log("ButtonController: _3DViewActive == false");
            GetComponentInChildren<Text>().text = "2D-view ACTIVE";
        }
    }
}
