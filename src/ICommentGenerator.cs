/// <summary>
/// Implemented by code that creates the displayed object for a TextComment.
/// </summary>
public interface ICommentGenerator
{
    void InstantiateComment(TextComment comment);
}
