/// <summary>
/// The four kinds of game, as names with no data.
/// </summary>
public enum GameType {adventure, racing, survival, mathematical}
