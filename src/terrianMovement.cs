/*
 * Scrolls the terrain toward negative z while the player's health is positive, wrapping it from
 * -45 back to 35 with a random turn so the ground seems endless.
 */
using UnityEngine;
using System;

[Serializable]
public class terrianMovement : MonoBehaviour
{
    public GameObject playerPlaneObject;
    public  healthScript health;
    // Use this for initialization
    public virtual void Start()
    {
        if (playerPlaneObject == null)
            playerPlaneObject = GameObject.FindGameObjectWithTag("Player");

       // The component is fetched by type name; if the player has none, health is null and Update
       // will throw.
       health = playerPlaneObject.GetComponent("healthScript") as healthScript;

    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (health.health > 0)
        {
            Vector3 position = transform.position;
            position.z -= 0.1f;
            transform.position = position;
            if (transform.position.z < -45)
            {
                position = transform.position;
                position.z = 35;
                transform.position = position;
                // Integer Random.Range excludes the maximum, so the turn is 180 to 199 degrees.
                transform.Rotate(0, UnityEngine.Random.Range(180, 200), 0);
            }
        }
    }
}
