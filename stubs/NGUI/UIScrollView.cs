// Stand-in for NGUI's UIScrollView, UICenterOnChild, SpringPanel and UIPanel (NGUI not available here): a host drag moves the view sideways; centring and springing back are immediate.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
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

    // Moving the view shifts its panel's clip offset back, so the clipped area stays put, as in NGUI.
    void Update()
    {
        float x = Input.mousePosition.x;
        if (m_Drag)
        {
            Vector3 p = transform.localPosition;
            p.x += x - m_X;
            transform.localPosition = p;
            UIPanel panel = GetComponent<UIPanel>();
            if (panel != null) panel.clipOffset.x -= x - m_X;
        }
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
        float min = float.MaxValue, max = float.MinValue, centre = transform.TransformPoint(panel.clipOffset).x;
        for (int i = 0; i < content.childCount; i++)
        {
            min = Mathf.Min(min, content.GetChild(i).position.x);
            max = Mathf.Max(max, content.GetChild(i).position.x);
        }
        Vector3 off = new Vector3(Mathf.Clamp(centre, min, max) - centre, 0);
        panel.clipOffset += (Vector2)transform.InverseTransformVector(off);
        transform.position -= off;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;

    /// <summary>Moves this scroll view so the child sits at its panel's centre, keeping the clipped area in place.</summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 off = target.position - panel.transform.TransformPoint(panel.clipOffset);
        off.z = 0;
        panel.clipOffset += (Vector2)transform.InverseTransformVector(off);
        transform.position -= off;
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.target = transform.localPosition;
        if (onFinished != null) onFinished();
    }
}
