/// <summary>
/// An enum of two values, LEFT (0) and RIGHT (1).
/// </summary>
public enum directionenums { LEFT, RIGHT }
