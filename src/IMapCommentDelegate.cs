/// <summary>
/// Receives highlight, unhighlight and click notifications from map comment content.
/// </summary>
public interface IMapCommentDelegate
{
    void CommentDidHighlight(MapCommentContent commentContent);
    void CommentDidUnhighlight(MapCommentContent commentContent);
    void CommentDidClick(MapCommentContent commentContent);
}
