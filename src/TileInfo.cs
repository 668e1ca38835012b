/// <summary>
/// What a tile collides with, read from the "collision" entries of CollisionData.
/// </summary>
public class TileInfo {
	public enum CollisionType {
		None,
		Full,
	}
}
