// Stand-in for NGUI's UIGrid (NGUI not available here): lays its active children out in rows of cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200, cellHeight = 200;
    public int maxPerLine;

    // As NGUI's grid: it lays out when it runs, then turns itself off; enabling it asks again.
    void Update()
    {
        Reposition();
        enabled = false;
    }

    public void Reposition()
    {
        int n = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            int col = maxPerLine > 0 ? n % maxPerLine : n, row = maxPerLine > 0 ? n / maxPerLine : 0;
            t.localPosition = new Vector3(col * cellWidth, -row * cellHeight, t.localPosition.z);
            n++;
        }
    }
}
