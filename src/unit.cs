/*
 * One tile of UnusePanel's match game: its place in the grid (row and line) and its colour type,
 * -1 once it has been cleared. The type picks the tile's picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class unit : MonoBehaviour
{
    private int row;
    private int line;
    private int type = -1;

    public void SetUnitRowAndLine(int r, int l)
    {
        row = r;
        line = l;
    }

    public void SetUnitType(int t)
    {
        type = t;
        if (t != -1)
        {
            GetComponent<Image>().sprite = ObjectLoader.GetSpriteBySpriteHolder("Image/UnusePanel/" + t);
        }
    }

    public int GetUnitType()
    {
        return type;
    }

    public int GetUnitRow()
    {
        return row;
    }

    public int GetUnitLine()
    {
        return line;
    }
}
