/// <summary>
/// The one position QueueMessager and TriggerMessager pass to DrawMessage.
/// </summary>
public enum MessagePosition
{
    atLeftEdge
}
