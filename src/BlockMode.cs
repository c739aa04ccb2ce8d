using UnityEngine;

/// <summary>
/// Sits on each block prefab: the colour type (0 to 3, one per prefab) and the block's place on
/// the board, row 0 at the bottom and column 0 at the left.
/// </summary>
public class BlockMode : MonoBehaviour
{
    public int BlockType;
    public int SpriteRow;
    public int SpriteCloum;
}
