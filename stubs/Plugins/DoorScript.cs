// Stand-in for the door package's DoorScript (not its code): the door turns between two rotations.
using System.Collections;
using UnityEngine;

public class DoorScript : MonoBehaviour
{
    /// <summary>True while the player is inside the door's trigger.</summary>
    public bool CanUse;
    /// <summary>True while the door is open.</summary>
    public bool DoorStatus;
    public Quaternion DoorOpen = Quaternion.Euler(0, 90, 0);
    public Quaternion DoorClose = Quaternion.identity;
    public float OpenTime = 0.5f;

    void OnTriggerEnter(Collider other) { if (other.tag == "Player") CanUse = true; }

    void OnTriggerExit(Collider other) { if (other.tag == "Player") CanUse = false; }

    public IEnumerator MoveDoor(Quaternion target)
    {
        Quaternion from = transform.localRotation;
        for (float t = 0; t < OpenTime; t += Time.deltaTime)
        {
            transform.localRotation = Quaternion.Lerp(from, target, t / OpenTime);
            yield return null;
        }
        transform.localRotation = target;
        DoorStatus = target == DoorOpen;
    }
}
