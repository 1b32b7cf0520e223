/// <summary>
/// Called on every listener when the level restarts.
/// </summary>
public delegate void delegateRestart();
