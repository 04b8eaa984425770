/*---------------------------------------------*/
//格子坐标：row 为行，col 为列
/*---------------------------------------------*/
public class GridPosition
{
    /// <summary>
    /// row indexes the board's first array dimension (x) and col the second (y).
    /// </summary>
    public int row;
    public int col;

    public GridPosition(int row, int col)
    {
        this.row = row;
        this.col = col;
    }
}
