/// <summary>
/// The saved form of one block: its colour type and its row and column on the board.
/// </summary>
public class SaveBlockMode
{
    public int BlockType;
    public int SpriteRow;
    public int SpriteCloum;
}
