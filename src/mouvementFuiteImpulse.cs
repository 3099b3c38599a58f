/*
 * Every 0.75 seconds, pushes the body away from the mouse cursor with an impulse of 10 when the
 * cursor is less than 13 world units away. Farther away, nothing is applied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mouvementFuiteImpulse : MonoBehaviour
{
    private Rigidbody2D rb;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(Move());
    }

    // Update is called once per frame
    void Update()
    { }

    IEnumerator Move()
    {
        while (true)
        {
            Vector3 mousePositionInScreen = Input.mousePosition;
            Vector3 mousePositionInWorld = Camera.main.ScreenToWorldPoint(mousePositionInScreen);
            Vector3 pos = transform.position;
            // Copying the object's z means distance and direction are measured in the x-y plane
            // only, not across the camera's depth.
            mousePositionInWorld.z = pos.z;
            Vector3 dir = (mousePositionInWorld-pos).normalized;
            float distance = (mousePositionInWorld - pos).magnitude;
            Debug.Log(distance);
            Vector2 dir2d = new Vector2(dir.x, dir.y);
            if (distance < 13)
            {                            
                // The negated direction pushes away from the cursor, and an impulse of 10 changes
                // the velocity by 10 divided by the body's mass.
                rb.AddForce(-10*dir2d, ForceMode2D.Impulse);
            }
            yield return new WaitForSeconds(0.75f);
        }
    }
}
