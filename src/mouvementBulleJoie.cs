/*
 * From Start onward, gives the body a random impulse once per second. The integer Random.Range
 * overload makes each component -2, -1, 0 or 1, so the push is slightly biased toward negative
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mouvementBulleJoie : MonoBehaviour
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
            rb.AddForce(new Vector2(Random.Range(-2, 2), Random.Range(-2, 2)), ForceMode2D.Impulse);
            yield return new WaitForSeconds(1f);
        }
    }
}
