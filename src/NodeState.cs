/// <summary>
/// Declares the three values a node's state can take: Open, Closed and Untested.
/// </summary>
public enum NodeState
{
    Open,
    Closed,
    Untested
}
