/// <summary>
/// A floor that set the top's floor properties, told when another floor takes over.
/// </summary>
public interface FloorColliderInterface {
	void removeMyFloorPoperties();
}
