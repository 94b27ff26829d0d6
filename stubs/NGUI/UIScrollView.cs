// Stand-in for NGUI's UIScrollView, UICenterOnChild, SpringPanel and UIPanel (NGUI not available here): a host drag moves the view sideways; centring and springing back are immediate.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;

    /// <summary>The centre of the clipped area, in world space.</summary>
    internal Vector3 centre => transform.TransformPoint(clipOffset);

    /// <summary>Moves the panel by a world offset and its clip offset back, so the clipped area stays put, as in NGUI.</summary>
    internal void Move(Vector3 by)
    {
        transform.position += by;
        clipOffset -= (Vector2)transform.InverseTransformVector(by);
    }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
    public Vector3 target;
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    public OnDragNotification onDragStarted, onDragFinished;
    bool m_Drag;
    float m_X;

    void Update()
    {
        float x = Input.mousePosition.x;
        if (m_Drag) GetComponent<UIPanel>().Move(new Vector3(x - m_X, 0));
        else if (Input.GetMouseButtonDown(0))
        {
            m_Drag = true;
            if (onDragStarted != null) onDragStarted();
        }
        m_X = x;
        if (m_Drag && !Input.GetMouseButton(0))
        {
            m_Drag = false;
            if (onDragFinished != null) onDragFinished();
            RestrictWithinBounds();
        }
    }

    /// <summary>After a drag NGUI springs the content back inside the panel. Here each child of the
    /// content (the view's child 0) counts as a point, and the panel's centre is kept between the
    /// first and the last of them.</summary>
    void RestrictWithinBounds()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Transform content = transform.GetChild(0);
        float min = float.MaxValue, max = float.MinValue, centre = panel.centre.x;
        for (int i = 0; i < content.childCount; i++)
        {
            min = Mathf.Min(min, content.GetChild(i).position.x);
            max = Mathf.Max(max, content.GetChild(i).position.x);
        }
        panel.Move(new Vector3(centre - Mathf.Clamp(centre, min, max), 0));
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;

    /// <summary>Moves this scroll view so the child sits at its panel's centre, keeping the clipped area in place.</summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 off = panel.centre - target.position;
        off.z = 0;
        panel.Move(off);
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.target = transform.localPosition;
        if (onFinished != null) onFinished();
    }
}
