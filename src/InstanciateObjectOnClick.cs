using UnityEngine;

public class InstanciateObjectOnClick : MonoBehaviour
{
    public GameObject prefab;
    Ray ray;
    RaycastHit hit;
    float waitTime = 0.2f;
    float timeStamp = Mathf.Infinity;

    private void Update()
    {
        // Blocks are only placed in the flat view; clicks are ignored while the 3D view is active.
        if (!Switch3DController._3DViewActive)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // A press must be held for waitTime before the first block appears, e.g.
                    // pressed at 3.0 s it places at 3.2 s.
                    timeStamp = Time.time + waitTime;
                }
                if (Time.time >= timeStamp && Input.GetMouseButton(0))//If you hold the mouse button on the object
                {
                    //Create a prefab and place it on top of/where you clicked
                    GameObject nodeToPlace = Instantiate(prefab, new Vector3(hit.point.x, hit.point.y + 0.5f * prefab.transform.lossyScale.y, hit.point.z), Quaternion.identity);
                    // NodeParent must exist in the scene, because Switch3DController rotates only
                    // its children and the towers under it.
                    GameObject nodeParent = GameObject.Find("NodeParent");//Find the NodeParent-gameObject
                    //If you did not click on a cube, just add it to the nodeParent
                    if (hit.collider.gameObject.name != "Cube(Clone)")
                    {
                        nodeToPlace.transform.parent = nodeParent.transform;//Parent the instantiated cube to nodeParent
                    }
                    //If the clicked cube already is part of a tower
                    else if (hit.collider.gameObject.transform.parent.name == "Tower")
                    {
                        nodeToPlace.transform.parent = hit.collider.gameObject.transform.parent;//Parent the instantiated cube to the existing tower
                    }
                    else
                    {
                        //Create an empty gameObject (tower). And give all subObject a parent.
                        GameObject tower = new GameObject();
                        // This exact name is what the tower check above and Switch3DController
                        // match on to treat the group as a tower.
                        tower.name = "Tower";
                        tower.transform.parent = nodeParent.transform;
                        nodeToPlace.transform.parent = tower.transform;//Parent the instantiated cube to the tower
                        // The clicked cube leaves its old parent, so it and the new cube now form
                        // the tower together.
                        hit.collider.gameObject.transform.parent = tower.transform;//Parent the clicked on gameObject to the tower
                    }
                    // Moving the deadline on repeats placement every 0.2 s while held, instead of
                    // once per frame.
                    timeStamp = Time.time + waitTime;
                }
            }
        }
        // Released anywhere: Infinity means no press is pending, so the hold check stays false
        // until the next press.
        if (Input.GetMouseButtonUp(0))
        {
            timeStamp = Mathf.Infinity;
        }
    }
}
