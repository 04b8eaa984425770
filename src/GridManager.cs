/*
 * Holds the board's pieces in a two-dimensional array and the drawer's spare pieces in a list, and
 * converts between cell indices and local positions. The constructor divides the given width and
 * height evenly into cell sizes measured from the top-left corner. GridToWorld returns a cell's
 * centre, and WorldToGrid floors a position back to indices without a bounds check. Drawer slots
 * get their x positions only when CalcInventSet runs, which must come after inventMaxSize is set;
 * InventY supplies the drawer's y.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*---------------------------------------------*/
//棋盘管理：格子中的方块、坐标换算和备选区
/*---------------------------------------------*/
public class GridManager
{
    /// <summary>
    /// Board cells, indexed [row, col] with row in [0, fieldW) and col in [0, fieldH).
    /// </summary>
    public object[,] data;
    /// <summary>
    /// The spare pieces now in the drawer.
    /// </summary>
    public List<object> inventoryData = new List<object>();
    public int InventY;
    public int inventMaxSize;

    private readonly Vector3 m_TopLeft;
    private readonly float m_SizeX;
    private readonly float m_SizeY;
    private readonly float m_Width;
    private float[] m_InventX = new float[0];

    public GridManager(Vector3 topLeftLocalPos, float width, float height, int fieldW, int fieldH)
    {
        m_TopLeft = topLeftLocalPos;
        m_Width = width;
        data = new object[fieldW, fieldH];
        // A zero dimension gives a zero cell size, and WorldToGrid then maps every position on
        // that axis to index 0.
        m_SizeX = fieldW == 0 ? 0 : width / fieldW;
        m_SizeY = fieldH == 0 ? 0 : height / fieldH;
    }

    public int GetRows()
    {
        return data.GetLength(0);
    }

    public int GetCols()
    {
        return data.GetLength(1);
    }

    /// <summary>
    /// The occupied board cells.
    /// </summary>
    public int dataSize
    {
        get
        {
            int count = 0;
            foreach (object o in data)
                if (o != null)
                    count++;
            return count;
        }
    }

    public object GetObject(int row, int col)
    {
        // Out-of-range indices, including the negative ones WorldToGrid can return, read as an
        // empty cell.
        if (row < 0 || col < 0 || row >= GetRows() || col >= GetCols())
            return null;
        return data[row, col];
    }

    public void SetObject(int row, int col, Grid grid)
    {
        data[row, col] = grid;
    }

    public List<GridPosition> GetEmptyGridList()
    {
        List<GridPosition> list = new List<GridPosition>();
        for (int row = 0; row < GetRows(); row++)
            for (int col = 0; col < GetCols(); col++)
                if (data[row, col] == null)
                    list.Add(new GridPosition(row, col));
        return list;
    }

    public Vector3 GridToWorld(int row, int col)
    {
        // Row runs along x and col along y. Example: a top-left x of 0 and a width of 100 over 4
        // rows give cells 25 wide, so row 1 is centred at 37.5.
        return new Vector3(m_TopLeft.x + (row + 0.5f) * m_SizeX, m_TopLeft.y + (col + 0.5f) * m_SizeY, m_TopLeft.z);
    }

    public GridPosition WorldToGrid(Vector3 localPos)
    {
        // Floor, not truncation, keeps positions before the corner negative so GetObject rejects
        // them. Example: x 30 with 25-wide cells gives 1.2, so row 1.
        int row = m_SizeX == 0 ? 0 : (int)Math.Floor((localPos.x - m_TopLeft.x) / m_SizeX);
        int col = m_SizeY == 0 ? 0 : (int)Math.Floor((localPos.y - m_TopLeft.y) / m_SizeY);
        return new GridPosition(row, col);
    }

    public float GetGridSizeX()
    {
        // A negative width or height gives a negative cell size, and callers get its magnitude.
        return Math.Abs(m_SizeX);
    }

    public float GetGridSizeY()
    {
        return Math.Abs(m_SizeY);
    }

    /// <summary>
    /// Spreads the drawer slots evenly across the board's width.
    /// </summary>
    public void CalcInventSet()
    {
        m_InventX = new float[inventMaxSize];
        // Example: a width of 100 with 4 slots gives a step of 25, which puts the slots at 12.5,
        // 37.5, 62.5 and 87.5 from the left edge.
        float step = inventMaxSize == 0 ? 0 : m_Width / inventMaxSize;
        for (int i = 0; i < inventMaxSize; i++)
            m_InventX[i] = m_TopLeft.x + (i + 0.5f) * step;
    }

    public Vector3 InventoryGridToWorld(int slot)
    {
        // Before CalcInventSet runs, or for an out-of-range slot, x falls back to the board's left
        // edge.
        float x = slot >= 0 && slot < m_InventX.Length ? m_InventX[slot] : m_TopLeft.x;
        return new Vector3(x, InventY, m_TopLeft.z);
    }

    public int GetInventSize()
    {
        return inventoryData.Count;
    }

    public object GetInventoryObj(int index)
    {
        return index >= 0 && index < inventoryData.Count ? inventoryData[index] : null;
    }

    /// <summary>
    /// Puts a new spare piece in the drawer (the piece knows its slot).
    /// </summary>
    public void SetInventoryObj(int slot, Grid grid)
    {
        // The slot argument is not used here, and pieces are appended in call order.
        inventoryData.Add(grid);
    }

    public void RemoveInventoryObj(Grid grid)
    {
        inventoryData.Remove(grid);
    }
}
