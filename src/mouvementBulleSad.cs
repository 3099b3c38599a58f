/*
 * Gives the body a random impulse every second. The horizontal part is a float within ±0.1, and
 * the vertical part uses the integer overload and is 0 or 1, so the body drifts upward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mouvementBulleSad : MonoBehaviour
{
    private Rigidbody2D rb;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(Move());
    }
       
    // Update is called once per frame
    void Update() { }

    IEnumerator Move()
    {
        while (true)
        {
            rb.AddForce(new Vector2(Random.Range(-0.1f, 0.1f), Random.Range(0, 2)), ForceMode2D.Impulse);
            yield return new WaitForSeconds(1f);
        }
    }
}
