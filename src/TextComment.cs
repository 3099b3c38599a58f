using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A comment made of text. Its wire form, shared with the comment server, is
/// {"author":s,"content":s,"mood":n,"musicId":n,"x":n,"y":n,"atTime":"ISO-8601 UTC"}.
/// </summary>
public class TextComment : Comment
{
    public string content;

    public TextComment()
    {
    }

    public TextComment(JSONObject json)
    {
        author = json["author"].str;
        content = json["content"].str;
        mood = (int)json["mood"].n;
        musicId = (int)json["musicId"].n;
        position = new Vector2(json["x"].n, json["y"].n);
        // Read back to local time, which MapCommentContent compares with DateTime.Now.
        atTime = DateTime.Parse(json["atTime"].str, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime();
    }

    public JSONObject ToJSON()
    {
        JSONObject json = new JSONObject();
        json.AddField("author", author);
        json.AddField("content", content);
        json.AddField("mood", mood);
        json.AddField("musicId", musicId);
        json.AddField("x", position.x);
        json.AddField("y", position.y);
        json.AddField("atTime", atTime.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
        return json;
    }
}
