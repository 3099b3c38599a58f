using System;
using UnityEngine;

/// <summary>
/// What every comment has: its place on the map, its author, its mood and song, and when it was made
/// (local time).
/// </summary>
public class Comment
{
    public Vector2 position;
    public string author;
    public int mood;
    public int musicId;
    public DateTime atTime;
}
