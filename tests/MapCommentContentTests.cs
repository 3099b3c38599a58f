/*
 * Checks the age text MapCommentContent writes for a comment, from two days ahead to a month back,
 * on a view built by hand: a bare object with the component and three TextMeshPro objects.
 */
using System;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapCommentContentTests
{
    /// <summary>
    /// Each row gives an age in seconds and the expected date text; a null row expects the text
    /// itself to be null.
    /// </summary>
    [Theory]
    [InlineData(-2 * 86400, null)]
    [InlineData(30, "just now")]
    [InlineData(90, "1 minute ago")]
    [InlineData(150, "2 minutes ago")]
    [InlineData(4000, "1 hour ago")]
    [InlineData(9000, "2 hours ago")]
    [InlineData(86400 + 60, "yesterday")]
    [InlineData(3 * 86400 + 60, "3 days ago")]
    [InlineData(8 * 86400, "2 weeks ago")]
    [InlineData(31 * 86400, null)]
    public void DateIsRelativeToNow(int secondsAgo, string expected)
    {
        Engine.Reset();
        GameObject view = new GameObject("Comment", typeof(MapCommentContent));
        MapCommentContent content = view.GetComponent<MapCommentContent>();
        content.content = new GameObject("Content", typeof(TextMeshPro));
        content.author = new GameObject("Author", typeof(TextMeshPro));
        content.date = new GameObject("Date", typeof(TextMeshPro));

        content.SetComment(new TextComment { author = "Alice", content = "Hi", atTime = DateTime.Now.AddSeconds(-secondsAgo) });

        Assert.Equal(expected, content.date.GetComponent<TextMeshPro>().text);
        Assert.Equal("Alice", content.author.GetComponent<TextMeshPro>().text);
    }
}
