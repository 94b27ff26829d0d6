/*
 * Builds a UI mesh for a polyline. Each point in Points gets a square cap, and each pair of
 * neighbouring points gets a quad as wide as LineThickness. Points are scaled by the rect size
 * when relativeSize is set and shifted by half the margins when UseMargins is set. Setters that
 * change points, texture or UV rect mark the graphic dirty, so OnPopulateMesh rebuilds the mesh on
 * the next canvas update.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Custom Graphics class that draws lines from an array of points.
/// </summary>
public class UILine : MaskableGraphic
{
    [SerializeField]
    Texture m_Texture;
    [NonSerialized]
    public bool UseMargins;
    [NonSerialized]
    public Vector2 Margin;


    [SerializeField]
    Vector2[] Points;

    private static readonly Vector2 UV_TOP_LEFT = Vector2.zero;
    private static readonly Vector2 UV_BOTTOM_LEFT = new Vector2(0, 1);
    private static readonly Vector2 UV_TOP_CENTER = new Vector2(0.5f, 0);
    private static readonly Vector2 UV_BOTTOM_CENTER = new Vector2(0.5f, 1);
    private static readonly Vector2 UV_TOP_RIGHT = new Vector2(1, 0);
    private static readonly Vector2 UV_BOTTOM_RIGHT = new Vector2(1, 1);
    private static readonly Vector2[] fullUvs = new Vector2[] { UV_TOP_LEFT, UV_BOTTOM_LEFT, UV_BOTTOM_RIGHT, UV_TOP_RIGHT };
    private static readonly Vector2[] startUvs = new Vector2[] { UV_TOP_LEFT, UV_BOTTOM_LEFT, UV_BOTTOM_CENTER, UV_TOP_CENTER };
    private static readonly Vector2[] middleUvs = new Vector2[] { new Vector2(0.4f, 0.4f), new Vector2(0.4f, 0.6f), new Vector2(0.6f, 0.6f), new Vector2(0.6f, 0.4f) };
    private static readonly Vector2[] endUvs = new Vector2[] { UV_TOP_CENTER, UV_BOTTOM_CENTER, UV_BOTTOM_RIGHT, UV_TOP_RIGHT };


    private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);



    [NonSerialized]
    public bool relativeSize;

    public enum JoinType
    {
        Bevel,
        Miter
    }

    /// <summary>
    /// LineThickness is the full width of the segment quads. Caps use LineThickness divided by
    /// sizeOf as their half-size.
    /// </summary>
    public float LineThickness = 2;

    public float sizeOf = 1;

    private const float MIN_MITER_JOIN = 15 * Mathf.PI / 180; //for mitered line joins.
    private const float MIN_BEVEL_NICE_JOIN = 30 * Mathf.PI / 180;


    #region Properties

    public float widthMultiplier
    {
        get { return LineThickness; }
    }

    public Gradient _gradient;
    public bool _useGradient;

    /// <summary>
    /// Array.Resize keeps the existing points and fills any new slots with (0,0).
    /// </summary>
    public int numPositions
    {
        get
        {
            return Points.Length;

        }
        set
        {
            Array.Resize(ref Points, value);
        }
    }

    //Texture to be used if the Line is textured.
    public override Texture mainTexture
    {
        get
        {
            // Falls back to the built-in white texture, so an untextured line draws in the vertex
            // color.
            return m_Texture == null ? s_WhiteTexture : m_Texture;
        }
    }
    
    

    #endregion


    #region Plotting functions
    public Vector2 GetPosition(int index)
    {
        return Points[index];
    }

    /// <summary>
    /// Set the point at a specific index in the points array.
    /// </summary>
    public void SetPosition(int index, Vector2 value)
    {
        // SetVerticesDirty makes the canvas call OnPopulateMesh again with the new point.
        Points[index] = new Vector2(value.x, value.y);
        SetVerticesDirty();
    }

    /// <summary>
    /// Texture to assign to the line.
    /// </summary>
    public Texture texture
    {
        get { return m_Texture; }
        set
        {
            if (m_Texture == value)
                return;

            m_Texture = value;
            // A new texture changes both the mesh and the material, so both are marked dirty.
            SetVerticesDirty();
            SetMaterialDirty();
        }
    }

    /// <summary>
    /// UV rectangle used by the texture.
    /// </summary>
    public Rect uvRect
    {
        get { return m_UVRect; }
        set
        {
            if (m_UVRect == value)
                return;
            m_UVRect = value;
            SetVerticesDirty();
        }
    }

    #endregion


    #region Mesh functions

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        if (Points == null)
        {
            return;
        }
        var rect = rectTransform.rect;
        float w = rect.width;
        float h = rect.height;
        float offsetX = 0;
        float offsetY = 0;
        // Without relativeSize, points are used as local units. With relativeSize, a 200x100 rect
        // and Margin (20,10) give w 180, h 90 and an offset of (10,5), so the point (0.5,0.5)
        // lands at (100,50).
        if (!relativeSize)
        {
            w = 1f;
            h = 1f;
        }

        if (UseMargins)
        {
            w -= Margin.x;
            h -= Margin.y;
            offsetX += (Margin.x / 2f);
            offsetY += (Margin.y / 2f);

        }
        
        vh.Clear();
        // Clearing before this check means an empty array draws nothing.
        if (Points.Length < 1)
        {
            return;
        }

        List<UIVertex[]> edges = new List<UIVertex[]>();

        // The first point gets a cap on its own. The loop then adds each segment followed by a cap
        // at its end, so n points yield n caps and n-1 segments.
        vh.AddUIVertexQuad(CreateCircle(new Vector2(Points[0].x * w + offsetX, Points[0].y * h + offsetY)));

        for (int i = 1; i < Points.Length; i++)
        {
            Vector2 start = Points[i - 1];
            Vector2 end = Points[i];

            start = new Vector2(start.x * w + offsetX, start.y * h + offsetY);
            end = new Vector2(end.x * w + offsetX, end.y * h  + offsetY);

            vh.AddUIVertexQuad(CreateLineSegment(start, end, SegmentType.Middle));

            vh.AddUIVertexQuad(CreateCircle(end));   
        }
    }

    private UIVertex[] CreateLineSegment(Vector2 start, Vector2 end, SegmentType type)
    {

        List<UIVertex> lineVertices = new List<UIVertex>();

        // This is the segment's perpendicular, half the thickness long. Example: start (0,0), end
        // (10,0) and LineThickness 2 give an offset of (0,1) and corners (0,-1), (0,1), (10,1),
        // (10,-1). A zero-length segment normalizes to zero and yields a flat quad.
        Vector2 offset = new Vector2(start.y - end.y, end.x - start.x).normalized * LineThickness / 2;

        // OnPopulateMesh passes only Middle, so the centre patch in middleUvs is used and the
        // texture's centre is stretched along the segment.
        Vector2[] uvs = middleUvs;

        if (type == SegmentType.Start)
        {
            uvs = startUvs;
        }
        else if (type == SegmentType.End)
        {
            uvs = endUvs;
        }

        Vector2 v1 = start - offset;
        Vector2 v2 = start + offset;
        Vector2 v3 = end + offset;
        Vector2 v4 = end - offset;

        return SetVbo(new[] { v1, v2, v3, v4 }, uvs);
    }

    private UIVertex[] CreateCircle(Vector2 pos)
    {
        List<UIVertex> lineVertices = new List<UIVertex>();

        // This is the half-size of the cap square. With LineThickness 2 and sizeOf 1, the cap is 4
        // by 4 units, twice the line width.
        float squareCircle = LineThickness / sizeOf;
        Vector2[] uvs = fullUvs;

        Vector2 v1 = new Vector2(pos.x - squareCircle, pos.y + squareCircle);
        Vector2 v2 = new Vector2(pos.x - squareCircle, pos.y - squareCircle);
        Vector2 v3 = new Vector2(pos.x + squareCircle, pos.y - squareCircle);
        Vector2 v4 = new Vector2(pos.x + squareCircle, pos.y + squareCircle);

        return SetVbo(new[] { v1, v2, v3, v4 }, uvs);
    }

    protected UIVertex[] SetVbo(Vector2[] vertices, Vector2[] uvs)
    {
        // Sized for exactly four vertices, as AddUIVertexQuad expects.
        UIVertex[] vbo = new UIVertex[4];
        for (int i = 0; i < vertices.Length; i++)
        {
            var vert = UIVertex.simpleVert;
            vert.color = color;
            vert.position = vertices[i];
            // UVs are remapped into m_UVRect, so with uvRect (0,0,0.5,1) the uv (1,1) becomes
            // (0.5,1). Vertex color comes from the Graphic's color.
            vert.uv0 = new Vector2(m_UVRect.x + uvs[i].x * m_UVRect.width, m_UVRect.y + uvs[i].y * m_UVRect.height);
            vbo[i] = vert;
        }
        return vbo;
    }

    #endregion

    private enum SegmentType
    {
        Start,
        Middle,
        End
    }
}
