using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Switch3DController : MonoBehaviour
{
    /// <summary>
    /// Static so the placement script and the button labels can read the view state without holding
    /// a reference.
    /// </summary>
    public static bool _3DViewActive = false;
    public static bool viewLoopingActive;
    public GameObject nodeRotatorPrefab;
    GameObject mainCamera;

    IEnumerator coroutine;

    // Use this for initialization
    private void Start()
    {
        mainCamera = GameObject.Find("Main Camera");
    }

    public void FlipTheSwitch()
    {
        Debug.Log("Switch activated");
        // Each call toggles the view and restarts the rotation animations for every node and the
        // camera.
        if (_3DViewActive == false)
        {
            Activate3DView();
        }
        else
        {
            Activate2DView();
        }
    }

    void Activate3DView()
    {
        _3DViewActive = true;
        Debug.Log("3D view is now active");
        ActivateRotation();
    }

    void Activate2DView()
    {
        _3DViewActive = false;
        Debug.Log("2D view is now active");
        ActivateRotation();
    }

    void ActivateRotation()
    {
        GameObject nodeParent = GameObject.Find("NodeParent");
        int nodeNumber = 0;
        // Only direct children tagged Node, and the children of objects named Tower, are rotated;
        // tower members are rotated whatever their tag.
        foreach (Transform child in nodeParent.transform)
        {
            if (child.tag == "Node")
            { 
                AnimateRotateNode(child.gameObject);
                nodeNumber++;
            }
            //if child is a tower (composition of nodes)
            else if (child.name == "Tower")
            { 
                //Loop through the nodes of the tower
                foreach (Transform gchild in child)
                {
                    AnimateRotateNode(gchild.gameObject);
                    nodeNumber++;
                }
            }
        }
        Debug.Log("Aantal Nodes: " + nodeNumber);
        AnimateRotateCamera(mainCamera);
    }

    void AnimateRotateNode(GameObject objectToRotate)
    {
        if (_3DViewActive)
        {
            Animator animator = objectToRotate.GetComponent<Animator>();
            // The state names must match the Animator states: the 3D view rotates by -90 about X,
            // the 2D view by 90.
            animator.Play("RotateX-90");
        }
        else
        {
            Animator animator = objectToRotate.GetComponent<Animator>();
            animator.Play("RotateX90");
        }
    }

    void AnimateRotateCamera(GameObject objectToRotate)
    {
        if (_3DViewActive)
        {
            Animator animator = objectToRotate.GetComponent<Animator>();
            animator.Play("CameraSwitch3D");
        }
        else
        {
            Animator animator = objectToRotate.GetComponent<Animator>();
            animator.Play("CameraSwitch2D");
        }
    }

    public void setLooping()
    {
        // A fresh iterator is made on every call, but it is only started when looping is switched
        // on; the old one is stopped first, so only one loop runs.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = ActivateViewLooping();
        if (viewLoopingActive == false)
        {
            viewLoopingActive = true;
            Debug.Log("Looping Active");
            StartCoroutine(coroutine);
        }
        else
        {
            viewLoopingActive = false;
            Debug.Log("Looping Inactive");
        }
    }

    //Waiting coroutine. This is because Update would be too fast.
    IEnumerator ActivateViewLooping()
    {
        // setLooping stops this when looping is switched off, without another flip.
        while (viewLoopingActive)
        {
            Debug.Log("viewLoopingActive == true");
            FlipTheSwitch();
            Debug.Log("FlipTheSwitch called in loop");
            // Each pass flips the view, so the view alternates every 2 seconds.
            yield return new WaitForSeconds(2.0f);
        }
    }
}
