/// <summary>
/// Callback pair for the canvas where a text comment is submitted or cancelled.
/// </summary>
public interface IAddCommentCanvasDelegate
{
    void OnAddCommentFromCanvas(TextComment comment);

    void OnCancelCommentFromCanvas();
}
