/// <summary>
/// Implemented by anything that shows a single Comment passed to it.
/// </summary>
public interface ICommentDisplayable
{
    void SetComment(Comment aComment);
}
