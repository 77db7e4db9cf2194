/// <summary>
/// Payload of the "CancelledOnScreen" event.
/// </summary>
public class TouchInfo
{
}
