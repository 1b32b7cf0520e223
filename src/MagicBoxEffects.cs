/// <summary>
/// Six effect kinds, names only, numbered 0 to 5 in order.
/// </summary>
public enum MagicBoxEffects {CrazyMode, Invencible, Velocity, EnergyGain, Blind, EyeBird}
