/// <summary>
/// The game's phases, held as gameState and passed to state-change listeners.
/// </summary>
public enum GameState {menu, launch, start, run, falling, render, loadScene}
