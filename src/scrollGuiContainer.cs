/*
 * Places the object at a random offset and slides it to the world origin over about two seconds,
 * then removes this component.
 */
using UnityEngine;
using System;

[Serializable]
public class scrollGuiContainer : MonoBehaviour
{
    float startTime;

    // Use this for initialization
    public virtual void Start()
    {
        startTime = Time.time;
        var tempY = UnityEngine.Random.Range(1.0f, 2.0f);
        // Random.Range with int bounds excludes the upper one, so the factor is -1, 0 or 1 and x
        // is -y, 0 or y.
        var tempX = tempY * UnityEngine.Random.Range(-1, 2);

        Vector3 position = transform.position;
        position.x = tempX;
        transform.position = position;
        position = transform.position;
        position.y = tempY;
        transform.position = position;
     
 }

    // Update is called once per frame
    public virtual void Update()
    {
        if (transform.position != Vector3.zero) {
            Vector3 position = transform.position;
            // The lerp starts from the current position each frame and t reaches 1 after two
            // seconds, which snaps the object exactly to zero; Destroy(this) then removes only
            // this component, not the GameObject.
            position.x = Mathf.Lerp(transform.position.x, 0, (Time.time - startTime) / 2);
            transform.position = position;
            position = transform.position;
            position.y = Mathf.Lerp(transform.position.y, 0, (Time.time - startTime) / 2);
            transform.position = position;
        }

        else {
            Destroy(this);
        }

    }
}
