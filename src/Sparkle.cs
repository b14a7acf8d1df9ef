/// <summary>
/// Styles for how out-of-range pixels are treated: transparent, clamped or repeated.
/// </summary>
public enum SpPadStyle { Transparent, Clamp, Repeat, }

public enum SpFlag { None, JustCreated, MarkedForDestruction, }
