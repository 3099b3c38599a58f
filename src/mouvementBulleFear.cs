using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mouvementBulleFear : MonoBehaviour
{
    private Rigidbody2D rb;
    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(Move());
    }

    // Update is called once per frame
    void Update() {
        // Integer Random.Range excludes the max, so each axis gets -5..4 every frame, a slight
        // bias to negative.
        rb.AddForce(new Vector2(Random.Range(-5, 5), Random.Range(-5, 5)));
    }

    IEnumerator Move()
    {
        // Drawn once, so the bubble shakes along one fixed axis, pushed and pulled back every 0.05
        // seconds.
        Vector2 dir = new Vector2(Random.Range(-5, 5), Random.Range(-5, 5)); //direction. utilise le même vecteur pour les deux forces
        while (true)
        {
            rb.AddForce(dir, ForceMode2D.Impulse);
            yield return new WaitForSeconds(0.05f);
            rb.AddForce(-dir, ForceMode2D.Impulse);
            yield return new WaitForSeconds(0.05f);
        }
    }
}
