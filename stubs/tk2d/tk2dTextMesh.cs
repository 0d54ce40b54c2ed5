// Stand-in for 2D Toolkit's tk2dTextMesh: a text label. It keeps its text, color and sorting order; Commit,
// which builds the mesh in tk2d, has nothing to build here.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string _text = "";
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private int renderLayer;

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public int SortingOrder
    {
        get { return renderLayer; }
        set { renderLayer = value; }
    }

    public void Commit()
    {
    }
}
