/*
 * A homing missile that picks the nearest "enemy"-tagged object once at spawn, turns toward it
 * each frame and self-destructs after lifetime seconds or on hitting an enemy.
 */
using UnityEngine;
using System;

[Serializable]
public class seeker : MonoBehaviour {
    public float speed = 0.05f;
    public int lifetime = 2;
    public Transform smoke;
    public GameObject targetPlane;

    // Use this for initialization
    public virtual void Start() {
        Destroy(gameObject, lifetime);
        targetPlane = FindClosestEnemy();
    }

    // Update is called once per frame
    public virtual void Update() {
        
       // If the target is destroyed, Unity's null check succeeds and the missile keeps its last
       // heading, logging every frame.
       if(targetPlane!=null)
          transform.LookAt(targetPlane.transform);
       else
           Debug.Log("No enemy found ");
        transform.Translate(Vector3.forward * speed, Space.Self);
        // LookAt resets the orientation before this, so the 90-degree roll gives a spinning look
        // rather than a course change.
        transform.Rotate(0, 0, 90);
    }

    public virtual GameObject FindClosestEnemy() {
    // Find all game objects with tag enemy
    GameObject[] gos = null;
            gos = GameObject.FindGameObjectsWithTag("enemy");
            GameObject closest= null;
            
            float distance = Mathf.Infinity;
            // Distances are measured from 1.5 units ahead in z, and squared lengths avoid a square
            // root while keeping the order; with no enemies the result is null.
            Vector3 position = transform.position + new Vector3(0,0,1.5f);

            // Iterate through them and find the closest one
    foreach (GameObject go in gos)
    {
        Vector3 diff = (go.transform.position - position);
        float curDistance = diff.sqrMagnitude;
        if (curDistance < distance)
        {
            closest = go;
            distance = curDistance;
        }
    }
    return closest;
    }

    public virtual void OnCollisionEnter(Collision collision) {
        // Smoke is oriented with its up axis along the first contact normal; hits on non-enemy
        // objects leave the missile alive.
        ContactPoint contact = collision.contacts[0];
        Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 pos = contact.point;
        if (smoke!=null)
            Instantiate(smoke, pos, rot);
        if(collision.gameObject.tag=="enemy")
            Destroy(gameObject);
    }
}
