/*
 * Lets an object be carried and put down again. Awake caches whichever Rigidbody, BoxCollider and
 * SphereCollider are present. Pick disables the colliders and makes the body kinematic so it stops
 * reacting to physics. Drop restores both and snaps the object onto the first surface below it.
 */
using UnityEngine;

public class Food : MonoBehaviour {

    private BoxCollider myBoxCollider;
    private SphereCollider mySphereCollider;
    private Rigidbody myRigidbody;

    void Awake()
    {
        if (GetComponent<Rigidbody>())
        {
            myRigidbody = GetComponent<Rigidbody>();
        }

        if (GetComponent<BoxCollider>())
        {
            myBoxCollider = GetComponent<BoxCollider>();
        }

        if (GetComponent<SphereCollider>())
        {
            mySphereCollider = GetComponent<SphereCollider>();
        }
    }

	public void Pick()
	{
        if (mySphereCollider)
        {
            mySphereCollider.enabled = false;
        }

        if (myBoxCollider)
        {
            myBoxCollider.enabled = false;
        }

        if (myRigidbody)
        {
            myRigidbody.isKinematic = true;
        }     
	}

    public void Drop()
    {
        if (mySphereCollider)
        {
            mySphereCollider.enabled = true;
        }

        if (myBoxCollider)
        {
            myBoxCollider.enabled = true;
        }

        if (myRigidbody)
        {
            myRigidbody.isKinematic = false;
        }

        //physic the position of the game object 
        RaycastHit hit;
        // Starting 10 units above the current position lets the downward ray find ground even when
        // the object has ended up slightly below it. If nothing is hit, the position stays as it
        // was.
        Vector3 startPosition = transform.position + new Vector3(0.0f, 10.0f, 0.0f);

        if (Physics.Raycast(startPosition, Vector3.down, out hit, Mathf.Infinity))
        {
            transform.position = hit.point;
        }
        
    }
    public void RemoveMapItem()
    {
        bl_MiniMapItem item = GetComponent<bl_MiniMapItem>();
        if (item)
        {
            item.DestroyItem(true);
            Destroy(item);
        }

    }
}
