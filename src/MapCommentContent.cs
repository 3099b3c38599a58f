using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Shows one TextComment in three TextMeshPro fields. Hovering shows only the content, and leaving
/// shows the author and date instead.
/// </summary>
public class MapCommentContent : MonoBehaviour, ICommentDisplayable
{
    public GameObject content;
    public GameObject author;
    public GameObject date;

    TextComment comment;

    // Start is called before the first frame update
    void Start()
    {
        // CALL EVERY SECOND
        StartCoroutine(UpdatePeriodically());
    }

    // Update is called once per frame
    void Update()
    {
        if (comment != null) SetComment(this.comment);
    }

    /// <summary>
    /// Refreshes the text every second so the relative date label keeps advancing while nothing
    /// else changes.
    /// </summary>
    IEnumerator UpdatePeriodically()
    {
        while(true)
        {
            SetComment(this.comment);
            yield return new WaitForSeconds(1);
        }
    }

    public void SetComment(Comment aComment)
    {
        // The cast throws InvalidCastException if aComment is not a TextComment.
        this.comment = (TextComment)aComment;
        this.content.GetComponent<TextMeshPro>().text = this.comment.content;
        this.author.GetComponent<TextMeshPro>().text = this.comment.author;
        // GetPrettyDate gives null for future times or for times 31 or more days old, so the date
        // text is then null.
        this.date.GetComponent<TextMeshPro>().text = GetPrettyDate(this.comment.atTime);
    }

    public Comment GetComment()
    {
        return this.comment;
    }

    private void OnMouseEnter()
    {
        content.SetActive(true);
        author.SetActive(false);
        date.SetActive(false);
    }

    private void OnMouseExit()
    {
        content.SetActive(false);
        author.SetActive(true);
        date.SetActive(true);
    }



    /// <summary>
    /// Builds a relative label against local time, so d is expected in local time as well.
    /// </summary>
    private string GetPrettyDate(System.DateTime d)
    {
        // 1.
        // Get time span elapsed since the date.
        System.TimeSpan s = System.DateTime.Now.Subtract(d);

        // 2.
        // Get total number of days elapsed.
        int dayDiff = (int)s.TotalDays;

        // 3.
        // Get total number of seconds elapsed.
        int secDiff = (int)s.TotalSeconds;

        // 4.
        // Don't allow out of range values.
        if (dayDiff < 0 || dayDiff >= 31)
        {
            return null;
        }

        // 5.
        // Handle same-day times.
        if (dayDiff == 0)
        {
            // A.
            // Less than one minute ago.
            if (secDiff < 60)
            {
                return "just now";
            }
            // B.
            // Less than 2 minutes ago.
            if (secDiff < 120)
            {
                return "1 minute ago";
            }
            // C.
            // Less than one hour ago.
            if (secDiff < 3600)
            {
                // Floors the minutes, so 150 s gives "2 minutes ago".
                return string.Format("{0} minutes ago",
                System.Math.Floor((double)secDiff / 60));
            }
            // D.
            // Less than 2 hours ago.
            if (secDiff < 7200)
            {
                return "1 hour ago";
            }
            // E.
            // Less than one day ago.
            if (secDiff < 86400)
            {
                // Floors the hours, so 9000 s gives "2 hours ago".
                return string.Format("{0} hours ago",
                System.Math.Floor((double)secDiff / 3600));
            }
        }
        // 6.
        // Handle previous days.
        if (dayDiff == 1)
        {
            return "yesterday";
        }
        // Reached for 2 to 6 days, since day 1 has already returned.
        if (dayDiff < 7)
        {
            return string.Format("{0} days ago",
            dayDiff);
        }
        if (dayDiff < 31)
        {
            // Rounds up, so 8 days gives "2 weeks ago" and 30 days gives "5 weeks ago".
            return string.Format("{0} weeks ago",
            System.Math.Ceiling((double)dayDiff / 7));
        }


        return null;
    }
}
