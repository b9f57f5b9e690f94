/// <summary>
/// Tile flags. Do *not* change the values, they must match the same as-defined
/// values in tk2dTileMap! In addition, do not confuse these with flags in tk2dTileInfo!
/// </summary>	
[System.Flags]
public enum tk2dTileFlags
{
	None = 0,	
	
	/// <summary>
	/// Bits 24 to 26 only; 1&lt;&lt;24 is 16777216, so bits 0 to 23 stay clear.
	/// </summary>
	FlipX = 1<<24, // scale.x negative
	FlipY = 1<<25, // scale.y negative	
	Rot90 = 1<<26, // Rotate 90 degrees
}
