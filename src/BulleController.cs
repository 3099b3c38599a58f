/*
 * Shows a comment bubble made of two TextMeshPro objects, one for the content and one for a
 * "name\ndate" line. Hovering swaps which of the two is visible. Start fills both with placeholder
 * values.
 */
using UnityEngine;
using TMPro;

public class BulleController : MonoBehaviour
{
    public GameObject commentaire;
    public GameObject nomdate;
    // Use this for initialization
    void Start()
    {
        SetComment("Gertrude", "07/11/2016", "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
    }

    public void SetComment(string nom, string date, string content)
    {
        commentaire.GetComponent<TextMeshPro>().text = content;
        nomdate.GetComponent<TextMeshPro>().text = nom + "\n" + date;
    }

    public void SetSize()
    {

    }

    /// <summary>
    /// Mouse enter and exit only fire with a collider on this object. Entering shows the content
    /// and hides the name and date, and exiting does the reverse.
    /// </summary>
    void OnMouseEnter()
    {
        commentaire.SetActive(true);
        nomdate.SetActive(false);
    }

    private void OnMouseExit()
    {
        commentaire.SetActive(false);
        nomdate.SetActive(true);
    }
}
