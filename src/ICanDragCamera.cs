/// <summary>
/// Tells the camera controls whether the view may be dragged, which it may not while a part is.
/// </summary>
public interface ICanDragCamera {
    bool CanDragCamera();
}
