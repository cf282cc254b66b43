/// <summary>
/// Enumerates three values, ACTIONS, ITEMS and INVALID, in that order.
/// </summary>
public enum STATE {
	ACTIONS,
	ITEMS,
	INVALID
}
