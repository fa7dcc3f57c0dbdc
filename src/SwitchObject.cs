/*
 * Trigger that holds one Accessable object at a time for the player to switch into, setting its
 * outlines to colour 1 on entry and colour 2 when it leaves. While one is held, other entrants are
 * ignored and are not picked up until they enter again. GetSwitchObject hands the object over and
 * clears the flag without resetting the outline, so a later exit of that object changes nothing.
 */
using UnityEngine;

public class SwitchObject : MonoBehaviour
{
    private GameObject accessableObject;
    private bool hasObject;

    public GameObject GetSwitchObject()
    {
        hasObject = false;
        return accessableObject;
    }

    public bool HasSwitchableObject()
    {
        return hasObject;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag(Global.TAG_ACCESSABLE) && !hasObject)
        {
            hasObject = true;
            accessableObject = other.gameObject;

            foreach(Transform child in accessableObject.GetComponentsInChildren<Transform>()) 
            {
                if(child.GetComponent<cakeslice.Outline>() != null) 
                {
                    child.GetComponent<cakeslice.Outline>().color = 1;
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only the held device's exit clears the slot.
        if(other.CompareTag(Global.TAG_ACCESSABLE) && hasObject && other.gameObject == accessableObject)
        {
            hasObject = false;

            foreach(Transform child in accessableObject.GetComponentsInChildren<Transform>()) 
            {
                if(child.GetComponent<cakeslice.Outline>() != null) 
                {
                    child.GetComponent<cakeslice.Outline>().color = 2;
                }
            }

            accessableObject = null;
        }
    }
}
