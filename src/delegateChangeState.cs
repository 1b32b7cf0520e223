/// <summary>
/// Called on every listener after GameManager changes its state.
/// </summary>
public delegate void delegateChangeState(GameState gameState);
