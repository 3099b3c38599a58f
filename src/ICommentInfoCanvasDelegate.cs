/// <summary>
/// Callback raised when the comment information canvas is being hidden.
/// </summary>
public interface ICommentInfoCanvasDelegate
{
    void OnHideCommentInfoCanvas();
}
