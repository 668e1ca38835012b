/// <summary>
/// One "tile" entry of an autotile XML document (AutoTile.autoTileData).
/// </summary>
public class Tile {
}
