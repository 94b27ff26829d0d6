/*
 * Lets the player draw physics lines with a mouse or touch. A press reads the pen from
 * Func._instance.ChoicePen and decides whether drawing may start. Each held frame extends the line
 * through _touchDrag, and release hands it to _endLine. Pens 0, 2 and 3 draw with a copy of a
 * UILine template and pen 1 with a copy of a LineRenderer template, so most steps come in parallel
 * branches keyed on _choicePen. While drawing, the line is a kinematic Rigidbody2D whose end
 * CircleCollider2D is swept toward the pointer, so the stroke stops at, or slides along, colliders
 * whose tags are not ignored; each accepted point rebuilds a polygon outline, and on release the
 * body turns dynamic with a mass scaled by length and thickness.
 */
using Firebase.Analytics;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LinePhysics : MonoBehaviour
{
    /// <summary>
    /// Set in Start to this component, giving static access to the drawing component.
    /// </summary>
    public static LinePhysics _instance = null;
    /// <summary>
    /// Pen index, read from Func._instance.ChoicePen in Start and on each press. 0, 2 and 3 draw
    /// with UILine, 1 draws with LineRenderer, and any other value creates no line.
    /// </summary>
    public int _choicePen;
    public Material _mater=null;
    /// <summary>
    /// True when the press landed outside every collider tagged in _unDraw; a line is only created
    /// while it is true.
    /// </summary>
    private bool _isStartPos = true;
    /// <summary>
    /// Shared physics material given to the Rigidbody2D of each line.
    /// </summary>
    public PhysicsMaterial2D _linePhysic;
    /// <summary>
    /// Tags of colliders that neither block the start of a line nor stop its end.
    /// </summary>
    public string[] _ignoreTags;
    /// <summary>
    /// Tags of colliders on which a press may not begin a line.
    /// </summary>
    public string[] _unDraw;
    public List<Vector2> _lineList;
    /// <summary>
    /// Cap image prefabs: index 0 is used by pen 3 and index 1 by pen 2.
    /// </summary>
    public GameObject[] _pen;

    public MiniCam _minCam;
    /// <summary>
    /// Shows Func._instance.CountLine after each finished line.
    /// </summary>
    public UILabel _lineShow;

    /// <summary>
    /// Inactive UILine template (child 0), copied for each pen 0, 2 or 3 stroke; its style is set
    /// again on every press.
    /// </summary>
    private UILine _lineInstance;
    /// <summary>
    /// Inactive LineRenderer template (child 1), copied for each pen 1 stroke.
    /// </summary>
    private LineRenderer _lineRenderInstance;
    /// <summary>
    /// UILine of the stroke in progress, null between strokes.
    /// </summary>
    private UILine _line;
    /// <summary>
    /// LineRenderer of the pen 1 stroke in progress, null otherwise.
    /// </summary>
    private LineRenderer _lineRen;
    /// <summary>
    /// Local-space point where the line should begin; it moves with the pointer while the pointer
    /// sits inside a blocking collider.
    /// </summary>
    private Vector2 _startPos;
    /// <summary>
    /// Pointer position of the previous held frame; Update compares against it to wake a sleeping
    /// line.
    /// </summary>
    private Vector2 _lastPos;
    /// <summary>
    /// Set when an extension gains too little. _drawLine and _drawLine1 then return at once until
    /// Update sees the pointer move.
    /// </summary>
    private bool _lineSleep = false;
    /// <summary>
    /// Passed as the check flag: normal drags use the 5-unit step and may slide along surfaces.
    /// </summary>
    private bool useTight = true;
    /// <summary>
    /// Cap image that follows the last point of a pen 2 or 3 line.
    /// </summary>
    private GameObject _imgEnd;


    /// <summary>
    /// Makes the start cap turn only once per stroke.
    /// </summary>
    bool _isXoay;
    /// <summary>
    /// Makes the end cap turn only once in _endLine.
    /// </summary>
    bool _isXoayEndImg;
    /// <summary>
    /// Second circle collider on the line. It is kept at the newest point and swept toward the
    /// pointer to test each extension.
    /// </summary>
    private CircleCollider2D _endCircleCollider;
    /// <summary>
    /// When true, the next _addPolygonCollider call fetches or adds the polygon and composite
    /// colliders before it rebuilds the path.
    /// </summary>
    private bool _isPolySet=true;
    /// <summary>
    /// Cap image placed on the first point.
    /// </summary>
    private GameObject _imgStart;
    /// <summary>
    /// Polygon collider whose single path is the outline of the current line.
    /// </summary>
    private PolygonCollider2D poly;
    private Vector2[] _point;


    int i = 4;
    int check;
    int lastcheck=3;

    void Awake()
    {
    }
    /// <summary>
    /// Caches and hides both templates, then styles the UILine template for the current pen:
    /// thickness 10 and white for pen 0, 25 for pen 3, 20 for pen 2. Pen 1 leaves the LineRenderer
    /// template as it is.
    /// </summary>
    void Start()
    {
        _instance = this;
        _choicePen = Func._instance.ChoicePen;
        // Child order matters: child 0 must carry the UILine and child 1 the LineRenderer.
        _lineInstance = transform.GetChild(0).GetComponent<UILine>();
        // Hidden so that only copies are ever drawn; _createLine activates each copy.
        _lineInstance.gameObject.SetActive(false);
        _lineRenderInstance= transform.GetChild(1).GetComponent<LineRenderer>();
        _lineRenderInstance.gameObject.SetActive(false);
        if (_choicePen == 0)
        {
            _lineInstance.LineThickness = 10;
            _lineInstance.sizeOf = 2;
            _lineInstance.color = new Color32(255, 255, 255, 255);
        }
        else if (_choicePen == 3)
        {
            _lineInstance.LineThickness = 25;
              _lineInstance.color = new Color32(209, 202, 49, 255);
            _lineInstance.sizeOf = 2;
        }
        else if (_choicePen == 2)
        {
            _lineInstance.LineThickness = 20;
           
              _lineInstance.color = new Color32(215, 78, 24, 255);
            _lineInstance.sizeOf = 2;
        }
        _lineShow.text = "0";

    }

    /// <summary>
    /// Handles one stroke per press. The press sets the style and decides whether drawing may
    /// start, every held frame goes to _touchDrag, and release finishes the line.
    /// </summary>
    void Update()
    {
        // The pointer is taken to world space and then into this object's local space, where line
        // points are stored. Physics queries convert back with TransformPoint.
        Vector2 mouseWP = transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (Input.GetMouseButtonDown(0))
        { _choicePen = Func._instance.ChoicePen;
            if (_choicePen == 0)
            {
                _lineInstance.LineThickness = 10;
                _lineInstance.sizeOf = 2;
                _lineInstance.color = new Color32(255, 255, 255, 255);
            }
            else if (_choicePen == 3)
            {
                _lineInstance.LineThickness = 25;
                _lineInstance.color = new Color32(209, 202, 49, 255);
                _lineInstance.sizeOf = 2;
            }
            else if (_choicePen == 2)
            {
                _lineInstance.LineThickness = 20;
               
                _lineInstance.color = new Color32(215, 78, 24, 255);
               
                _lineInstance.sizeOf = 2;
            }
            _lineList.Clear();
            // A press on a collider tagged in _unDraw blocks the whole stroke, because _touchDrag
            // only creates a line while _isStartPos is true.
            if (_isColliderOverlapPoint(transform.TransformPoint(mouseWP), _unDraw))
            {
                _isStartPos = false;
            }
            else
            {
                _isStartPos = true;
                _startPos = mouseWP;
            }
        }
        if (Input.GetMouseButton(0))
        {
            // Any pointer movement clears the sleep flag so that extension is tried again; a still
            // pointer leaves a sleeping line asleep.
            if (_lastPos != mouseWP)
            {
                _lineSleep = false;
            }
            _touchDrag(mouseWP);
            _lastPos = mouseWP;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // This also runs when no line was created; it then only hides the mini camera and
            // resets the collider state.
            _endLine();
        }
    }
    /// <summary>
    /// Creates the line on the first usable frame of a stroke, or extends the existing one. Both
    /// pen blocks run every frame; the block for the other drawing type does nothing, because its
    /// line field is null or its pen test fails.
    /// </summary>
    void _touchDrag(Vector2 mouseWP)
    {
        Vector2 pos = transform.TransformPoint(mouseWP);
        if (_line == null)
        {
            if (_choicePen == 0||_choicePen==2||_choicePen==3)
            {
                if (_isStartPos)
                {
                    // The probe radius is a quarter of the thickness plus a ninth of that.
                    // Thickness 10 gives 2.5 + 0.28 ≈ 2.78, and 25 gives about 6.94.
                    float radius = _lineInstance.LineThickness / 4f;
                    radius += radius / 9f;
                    // Nothing is created while the pointer overlaps a blocking collider. Instead
                    // the start point follows the pointer, so the line begins where the pointer
                    // leaves the obstacle.
                    if (!_isOverlapCollider(pos, radius, _ignoreTags))
                    {
                        // The stored start is inside a blocking collider but the pointer is not.
                        // The sweep from the pointer toward the start finds the obstacle's edge,
                        // and the line begins at that hit's centroid, with the pointer as its
                        // second point.
                        if (_isOverlapCollider(transform.TransformPoint(_startPos), radius, _ignoreTags))
                        {
                            var rayHit = circleCast(pos, radius, transform.TransformPoint(_startPos), _ignoreTags);
                            if (rayHit.transform != null)
                            {
                                _createLine(new Vector2[] { transform.InverseTransformPoint(rayHit.centroid), mouseWP });
                            }
                            else
                            {
                                // The sweep found nothing outside the ignored tags, so the line
                                // starts at the pointer alone.
                                _createLine(new Vector2[] { mouseWP });
                            }
                        }
                        else
                        {
                            _createLine(new Vector2[] { mouseWP });
                        }
                    }
                    else
                    {
                        _startPos = mouseWP;
                    }
                }
            }
            
        }
        else
        {
            _drawLine(mouseWP, useTight);
        }
        if(_lineRen==null&&_choicePen == 1)
        {
            if (_isStartPos)
            {
                // For pen 1 the radius is half the width plus a ninth of that, so width 1 gives
                // about 0.56.
                float radius = _lineRenderInstance.widthMultiplier / 2f;
                radius += radius / 9f;
                if (!_isOverlapCollider(pos, radius, _ignoreTags))
                {
                    if (_isOverlapCollider(transform.TransformPoint(_startPos), radius, _ignoreTags))
                    {
                        var rayHit = circleCast(pos, radius, transform.TransformPoint(_startPos), _ignoreTags);
                        if (rayHit.transform != null)
                        {
                            _createLine(new Vector2[] { transform.InverseTransformPoint(rayHit.centroid), mouseWP });
                        }
                        else
                        {
                            _createLine(new Vector2[] { mouseWP });
                        }
                    }
                    else
                    {
                        _createLine(new Vector2[] { mouseWP });
                    }
                }
                else
                {
                    _startPos = mouseWP;
                }
            }
        }
        else
        {
            // For pens 0, 2 and 3, _lineRen is null here, so _drawLine1 returns false at once.
            _drawLine1(mouseWP, useTight);
        }
    }

    /// <summary>
    /// Tries to add one point toward posi (local space) and returns whether a point was added. The
    /// end collider is swept from the last point to the pointer. With no hit, the pointer becomes
    /// the next point. With a hit, the point stops just short of the surface; if that gains 0.1 or
    /// less, the drag becomes a slide along the surface through one recursive call with check
    /// false.
    /// </summary>
    bool _drawLine(Vector2 posi, bool check = true)
    {
        if (_line == null || _lineSleep)
        {
            return false;
        }
        _line.transform.localScale = Vector2.one;
        Vector2 pos = transform.TransformPoint(posi);
        // The sweep skips the line's own colliders and any tag in _ignoreTags.
        var rayHit = cast(_endCircleCollider, pos, _ignoreTags);
        bool state = false;
        if (rayHit.transform == null)
        {
            Vector2 worldPos = posi;
            // The minimum step is 5 units in a normal drag and 0.1 in the slide call, and the
            // stored start point is refused. Example: last point (0,0) and pointer (3,4) give 5,
            // which is accepted; (3,3) gives about 4.24 and puts the line to sleep.
            if ((worldPos - _endCircleCollider.offset).magnitude >= (check ? 5f : 0.1f) && worldPos != _startPos)
            {
                _minCam._minCamMove(worldPos);
                _line.numPositions++;
                _line.SetPosition(_line.numPositions - 1, worldPos);
                // The end collider moves to the new point so that the next sweep starts there.
                _endCircleCollider.offset = worldPos;
                // Only pens 2 and 3 create cap images, so for pen 0 this block is skipped.
                if (_line.numPositions > 1 && _imgStart != null && _imgEnd != null)
                {
                    // The start cap turns once, toward the first point that lies at least a
                    // quarter thickness away from it.
                    for (int i = 1; i <= _line.numPositions - 1; i++)
                    {
                        float distance = Vector2.Distance(_imgStart.transform.localPosition, _line.GetPosition(i));
                        if (distance >= _line.LineThickness / 4 && !_isXoay)
                        {
                            _isXoay = true;
                            // This is the direction from that point back to the start cap, so the
                            // cap faces outward from the line's beginning.
                            Vector3 towards = _imgStart.transform.localPosition - new Vector3(_line.GetPosition(i).x, _line.GetPosition(i).y, 0);
                            // Vector3.Angle gives 0 to 180 degrees. The cross product's z equals
                            // minus towards.y, so after the sign flip the angle is negative when
                            // towards points down. Example: towards (0,-1) gives 90, then -90.
                            float angle = Vector3.Angle(towards, Vector3.right);
                            if (Mathf.Abs(angle) > 180) { angle = 360 - Mathf.Abs(angle); }
                            else { angle = Mathf.Abs(angle); }
                            Vector3 cs = Vector3.Cross(towards, Vector3.right);
                            angle *= Mathf.Sign(cs.z) * (-1);
                            _imgStart.transform.eulerAngles = new Vector3(0, 0, angle);
                        }
                    }
                    if (_imgEnd != null)
                    {
                        // The end cap follows every new point.
                        _imgEnd.transform.localPosition = worldPos;
                    }
                }
                // The whole collider outline is rebuilt, so each added point costs time
                // proportional to the point count.
                _addPolygonCollider();

                state = true;
            }
            else if (check)
            {
                // A short move in a normal drag puts the line to sleep until the pointer moves
                // again.
                _lineSleep = true;
            }
        }
        else
        {
            // The end collider's offset is taken into world space and added to the hit centroid,
            // giving where the sweep reached. _clampBySurface then pulls that position back so it
            // stays 0.2 short of the surface along the hit normal.
            Vector2 offset = transform.TransformVector(_endCircleCollider.offset);
            Vector2 weakRayPos = rayHit.centroid + offset;
            Vector2 startPos = transform.TransformPoint(_endCircleCollider.offset);
            Vector2 midWorldPos = transform.InverseTransformPoint(_clampBySurface(startPos, weakRayPos, rayHit.normal));
            // The clamped point is kept only if it gains more than 0.1 over the last point.
            if ((midWorldPos - _endCircleCollider.offset).magnitude > 0.1f)
            {
                _line.numPositions++;
                _line.SetPosition(_line.numPositions - 1, midWorldPos);
                _endCircleCollider.offset = midWorldPos;
                state = true;
            }
            else if (check)
            {
                // The line is blocked with too little gain, so the drag is projected onto the
                // surface tangent and the line slides instead.
                Vector2 drag = pos - startPos;
                float dragAngle = _vectorToAngle(drag);
                float normalAngle = _vectorToAngle(-rayHit.normal);
                // Angles run counterclockwise from +x. On a floor with normal (0,1), -normal gives
                // 270. A drag right (0) gives 90-(0-270)=360, which normalizes to 0; a drag left
                // gives 180; a drag straight down gives 90. Only results from 0 to 180, meaning
                // drags into or along the surface, produce a slide.
                float angleToTangent = _normalizeAngle(90 - (dragAngle - normalAngle));
                if (Mathf.Abs(angleToTangent) <= 180)
                {
                    // The slide is the drag's tangent component, capped at 5 either way. On a
                    // floor, a drag right gives a positive slide and a drag left a negative one.
                    float slide = drag.magnitude * Mathf.Cos(angleToTangent * Mathf.Deg2Rad);
                    slide = _getSign(slide) * Mathf.Min(5f, Mathf.Abs(slide));
                    // Rotating the normal by -90 degrees gives the tangent: normal (0,1) becomes
                    // (1,0), which matches the positive slide of a rightward drag.
                    Vector2 tangent = Quaternion.Euler(0, 0, -90) * rayHit.normal;
                    Vector2 p = startPos + tangent.normalized * slide;
                    // With check false, the step drops to 0.1 and no further slide is tried, so
                    // the recursion goes at most one level deep.
                    bool moved = _drawLine(transform.InverseTransformPoint(p), false);
                    if (!moved)
                    {
                        // The slide also failed, so the line sleeps until the pointer moves.
                        _lineSleep = true;
                    }
                }
            }
        }
        return state;
    }

    /// <summary>
    /// Performs the same extension and sliding steps as _drawLine for the pen 1 LineRenderer,
    /// without the test against the start point and without cap images.
    /// </summary>
    bool _drawLine1(Vector2 posi, bool check = true)
    {
        if (_lineRen == null || _lineSleep)
        {
            return false;
        }
        _lineRen.transform.localScale = Vector2.one;
        Vector2 pos = transform.TransformPoint(posi);
        var rayHit = cast(_endCircleCollider, pos, _ignoreTags);
        bool state = false;
        if (rayHit.transform == null)
        {
            Vector2 worldPos = posi;
            if ((worldPos - _endCircleCollider.offset).magnitude >= (check ? 5f : 0.1f))
            {
                _minCam._minCamMove(worldPos);
                _lineRen.positionCount++;
                _lineRen.SetPosition(_lineRen.positionCount - 1, worldPos);
                _endCircleCollider.offset = worldPos;
                _addPolygonCollider();

                state = true;
            }
            else if (check)
            {
                _lineSleep = true;
            }
        }
        else
        {

            Vector2 offset = transform.TransformVector(_endCircleCollider.offset);
            Vector2 weakRayPos = rayHit.centroid + offset;
            Vector2 startPos = transform.TransformPoint(_endCircleCollider.offset);
            Vector2 midWorldPos = transform.InverseTransformPoint(_clampBySurface(startPos, weakRayPos, rayHit.normal));
            if ((midWorldPos - _endCircleCollider.offset).magnitude > 0.1f)
            {
                _lineRen.positionCount++;
                _lineRen.SetPosition(_lineRen.positionCount - 1, midWorldPos);
                _endCircleCollider.offset = midWorldPos;
                state = true;
            }
            else if (check)
            {
                Vector2 drag = pos - startPos;
                float dragAngle = _vectorToAngle(drag);
                float normalAngle = _vectorToAngle(-rayHit.normal);
                float angleToTangent = _normalizeAngle(90 - (dragAngle - normalAngle));
                if (Mathf.Abs(angleToTangent) <= 180)
                {
                    float slide = drag.magnitude * Mathf.Cos(angleToTangent * Mathf.Deg2Rad);
                    slide = _getSign(slide) * Mathf.Min(5f, Mathf.Abs(slide));
                    Vector2 tangent = Quaternion.Euler(0, 0, -90) * rayHit.normal;
                    Vector2 p = startPos + tangent.normalized * slide;
                    bool moved = _drawLine1(transform.InverseTransformPoint(p), false);
                    if (!moved)
                    {
                        _lineSleep = true;
                    }
                }
            }
        }
        return state;
    }

    /// <summary>
    /// Zero counts as positive; a zero slide keeps magnitude zero either way.
    /// </summary>
    private int _getSign(float p)
    {
        return p >= 0 ? 1 : -1;
    }
    /// <summary>
    /// Sweeps a circle from Pos to dest and returns the first hit, in the order Physics2D returns
    /// them, whose tag is not ignored. A default hit with a null transform means none, and callers
    /// test for that.
    /// </summary>
    RaycastHit2D circleCast(Vector2 Pos, float radius, Vector2 dest, string[] ignoreTags)
    {
        Vector2 dir = dest - Pos;
        var rayHits = Physics2D.CircleCastAll(Pos, radius, dir, dir.magnitude);
        foreach (var hit in rayHits)
        {
            if (!_isExist(hit.collider.transform.tag, ignoreTags))
            {
                return hit;
            }
        }
        return new RaycastHit2D();
    }

    /// <summary>
    /// Sweeps the given circle collider from its current world centre toward worldPoint and returns
    /// the first hit not ignored by tag. At most 20 hits are read, and the true argument skips
    /// colliders on the same Rigidbody2D, so the line's own colliders are excluded.
    /// </summary>
    RaycastHit2D cast(CircleCollider2D coll, Vector2 worldPoint, string[] tags)
    {
        Vector2 currPos = coll.transform.TransformPoint(coll.offset);
        RaycastHit2D[] results = new RaycastHit2D[20];
        Vector2 dir = worldPoint - currPos;
        var val = coll.Cast(dir, results, dir.magnitude, true);
        for (int i = 0; i < val; i++)
        {
            if (!_isExist(results[i].collider.transform.tag, tags))
            {
                return results[i];
            }
        }
        return new RaycastHit2D();
    }

    /// <summary>
    /// Builds a new line from one or two local points: the start, and optionally the pointer. It
    /// copies the template, parents it here, gives it the "Line" tag and a kinematic Rigidbody2D
    /// using _linePhysic, and adds a start circle collider at posi[0] and the end circle collider
    /// at the last point. It also sets Func._instance.IsCheck, activates the mini camera and marks
    /// the polygon collider for setup.
    /// </summary>
    void _createLine(Vector2[] posi)
    {
        Func._instance.IsCheck = true;
        _isPolySet = true;
        _minCam._minCamActive();
        if (_choicePen == 0 || _choicePen == 3)
        {
            _line = Instantiate(_lineInstance);
            _line.name = "Line";
            _line.transform.SetParent(transform);
            _line.gameObject.SetActive(true);
            _line.numPositions = posi.Length;
            _line.gameObject.tag = "Line";
            _line.transform.localScale = Vector2.one;
            _line.gameObject.AddComponent<Rigidbody2D>();
            Rigidbody2D rb2d = _line.gameObject.GetComponent<Rigidbody2D>();
            rb2d.sharedMaterial = _linePhysic;
            rb2d.isKinematic = true;
            CircleCollider2D collider2D = _line.gameObject.AddComponent<CircleCollider2D>();
            _endCircleCollider = _line.gameObject.AddComponent<CircleCollider2D>();
            // Both circle colliders get half the template thickness as their radius.
            collider2D.radius = _lineInstance.LineThickness / 2;
            collider2D.offset = posi[0];
            _minCam._minCamMove(posi[0]);
            // The count becomes the input length plus one, with the extra last slot holding
            // posi[0]. For a single point, the line holds that point twice.
            _line.numPositions++;
            _line.SetPosition(_line.numPositions - 1, posi[0]);
            _endCircleCollider.radius = _lineInstance.LineThickness / 2;
            _endCircleCollider.offset = posi[posi.Length - 1];
            for (int i = 0; i < posi.Length; i++)
            {
                _line.SetPosition(i, posi[i]);
            }

            // Pen 3 caps use _pen[0] at half-thickness scale, and both start on the first point;
            // _drawLine moves the end cap.
            if (_choicePen == 3)
            {
                _imgStart = Instantiate(_pen[0]);
                _imgStart.transform.SetParent(_line.transform);
                _imgStart.transform.localScale = new Vector2(_line.LineThickness / 2, _line.LineThickness / 2);
                _imgStart.transform.localPosition = _line.GetPosition(0);
                _imgEnd = Instantiate(_pen[0]);
                _imgEnd.transform.SetParent(_line.transform);
                _imgEnd.transform.localScale = new Vector2(_line.LineThickness / 2, _line.LineThickness / 2);
                _imgEnd.transform.localPosition = _line.GetPosition(0);
            }
        }
        else if (_choicePen == 1)
        {
            _lineRen = Instantiate(_lineRenderInstance);
            _lineRen.name = "Line";
            _lineRen.transform.SetParent(transform);
            // Local x and y are taken from the copy's world position, and z is set to zero.
            _lineRen.transform.localPosition = new Vector3(_lineRen.transform.position.x, _lineRen.transform.position.y, 0);
            _lineRen.gameObject.SetActive(true);
            _lineRen.positionCount = posi.Length;
            _lineRen.gameObject.tag = "Line";
            _lineRen.transform.localScale = Vector2.one;
            _lineRen.gameObject.AddComponent<Rigidbody2D>();
            Rigidbody2D rb2d = _lineRen.gameObject.GetComponent<Rigidbody2D>();
            rb2d.sharedMaterial = _linePhysic;
            rb2d.isKinematic = true;
            CircleCollider2D collider2D = _lineRen.gameObject.AddComponent<CircleCollider2D>();
            _endCircleCollider = _lineRen.gameObject.AddComponent<CircleCollider2D>();
            // The pen 1 collider radius is 0.9 times the width: width 1 gives radius 0.9, the same
            // half width the outline uses.
            collider2D.radius = _lineRen.widthMultiplier * 1.8f / 2;
            collider2D.offset = posi[0];

            _endCircleCollider.radius = _lineRen.widthMultiplier * 1.8f / 2;
            _endCircleCollider.offset = posi[posi.Length - 1];
            for (int i = 0; i < posi.Length; i++)
            {
                _lineRen.SetPosition(i, posi[i]);
            }
            // The count is then forced to 2, with the second slot set to posi[0]. Example: input
            // (c, m) ends as (c, c).
            _lineRen.positionCount = 2;
            _lineRen.SetPosition(_lineRen.positionCount - 1, posi[0]);
        }
        // Pen 2 follows pen 0's setup but skips the mini-camera move and uses _pen[1] caps at
        // full-thickness scale.
        if (_choicePen == 2)
        {
           
            _line = Instantiate(_lineInstance);
            _line.name = "Line";
            _line.transform.SetParent(transform);
            _line.gameObject.SetActive(true);
            _line.numPositions = posi.Length;
            _line.gameObject.tag = "Line";
            _line.transform.localScale = Vector2.one;
            _line.gameObject.AddComponent<Rigidbody2D>();
            Rigidbody2D rb2d = _line.gameObject.GetComponent<Rigidbody2D>();
            rb2d.sharedMaterial = _linePhysic;
            rb2d.isKinematic = true;
            CircleCollider2D collider2D = _line.gameObject.AddComponent<CircleCollider2D>();
            _endCircleCollider = _line.gameObject.AddComponent<CircleCollider2D>();
            collider2D.radius = _lineInstance.LineThickness / 2;
            collider2D.offset = posi[0];
            _endCircleCollider.radius = _lineInstance.LineThickness / 2;
            _endCircleCollider.offset = posi[posi.Length - 1];
            for (int i = 0; i < posi.Length; i++)
            {
                _line.SetPosition(i, posi[i]);
            }

            // As for pens 0 and 3, an extra slot holds posi[0] again.
            _line.numPositions++;
            _line.SetPosition(_line.numPositions - 1, posi[0]);
                _imgStart = Instantiate(_pen[1]);
                _imgStart.transform.SetParent(_line.transform);
                _imgStart.transform.localPosition = _line.GetPosition(0);
                _imgStart.transform.localScale = new Vector2(_line.LineThickness, _line.LineThickness);
                _imgEnd = Instantiate(_pen[1]);
                _imgEnd.transform.SetParent(_line.transform);
                _imgEnd.transform.localPosition = _line.GetPosition(0);
            _imgEnd.transform.localScale = new Vector2(_line.LineThickness, _line.LineThickness);
          


        }
    }

    /// <summary>
    /// Returns true when any collider at worldPos has a tag in tags; used on press with _unDraw.
    /// </summary>
    bool _isColliderOverlapPoint(Vector2 worldPos, string[] tags)
    {
        var s = Physics2D.OverlapPointAll(worldPos);
        foreach (var item in s)
        {
            if (_isExist(item.transform.tag, tags))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Overlap test through a circle cast of near-zero length. It returns true when any collider
    /// touched has a tag not in tags.
    /// </summary>
    bool _isOverlapCollider(Vector2 mouseP, float radius, string[] tags)
    {
        var c = Physics2D.CircleCastAll(mouseP, radius, new Vector2(0, 1), 0.00001f);
        foreach (var item in c)
        {
            if (!_isExist(item.collider.transform.tag, tags))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Exact, case-sensitive tag lookup by linear scan; an empty array gives false.
    /// </summary>
    bool _isExist(string str, string[] strs)
    {
        for (int i = 0; i < strs.Length; i++)
        {
            if (str.Equals(strs[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Finishes the stroke for the current pen. A line that exists becomes a dynamic body with mass
    /// from its length and gets its final outline. The counter in Func._instance goes up, the label
    /// shows it and Time.timeScale is set to 1. The line field is then cleared so the next press
    /// starts fresh.
    /// </summary>
    void _endLine()
    {
        _minCam._minCamHide();
        // These are reset so that the next line fetches its own polygon collider.
        _isPolySet = true;
        poly = null;
        if (_choicePen == 0)
        {
            float v = _getLineLength();
            if (v < 0 && _line != null)
            {
                Destroy(_line.gameObject);
            }
            else
            {
                if (_line != null)
                {
                    Rigidbody2D rb2d = _line.gameObject.GetComponent<Rigidbody2D>();
                    if (rb2d == null)
                    {
                        rb2d = _line.gameObject.GetComponent<Rigidbody2D>();
                    }
                    rb2d.constraints = RigidbodyConstraints2D.None;
                    rb2d.isKinematic = false;
                    // Mass is length times thickness times 0.001: length 200 at thickness 10 gives
                    // 2.
                    rb2d.mass = v * _line.LineThickness * 0.001f;
                    rb2d.drag = 0.6f;
                    rb2d.angularDrag = 0.05f;
                    rb2d.gravityScale = 1;
                    _line.transform.localPosition = new Vector3(_line.transform.localPosition.x, _line.transform.position.y, 0);
                    // Zero length means no two points differ, so the outline is skipped. Mass then
                    // falls back to half the thickness times 0.1, which is 0.5 at thickness 10.
                    float t = _getLineLength();
                    if (t != 0)
                    {
                        _addPolygonCollider();
                    }
                    if (t == 0)
                    {
                        rb2d.mass = _line.LineThickness / 2 * 0.1f;
                    }
                    Func._instance.CountLine++;
                    Time.timeScale = 1;
                    _lineShow.text = Func._instance.CountLine.ToString();
                }
            }
            _line = null;
        }
        else if (_choicePen == 1)
        {
            float v = _getLineLength();
            if (v < 0 && _line != null)
            {
                Destroy(_lineRen.gameObject);
            }
            else
            {
                if (_lineRen != null)
                {
                    Rigidbody2D rb2d = _lineRen.gameObject.GetComponent<Rigidbody2D>();
                    if (rb2d == null)
                    {
                        rb2d = _lineRen.gameObject.GetComponent<Rigidbody2D>();
                    }
                    rb2d.constraints = RigidbodyConstraints2D.None;
                    rb2d.isKinematic = false;
                    // Pen 1 mass is length times width times 0.0012, so length 100 at width 1
                    // gives 0.12. The zero-length fallback is width times 0.1.
                    rb2d.mass = v * _lineRen.widthMultiplier * 0.001f * 1.2f;
                    rb2d.drag = 0.4f;
                    rb2d.angularDrag = 0.05f;
                    rb2d.gravityScale = 1;
                    _lineRen.transform.localPosition = new Vector3(_lineRen.transform.localPosition.x, _lineRen.transform.position.y, 0);
                    float t = _getLineLength();
                    if (t != 0)
                    {
                        _addPolygonCollider();
                    }
                    if (t == 0)
                    {
                        rb2d.mass = _lineRen.widthMultiplier * 0.1f;
                    }
                    Func._instance.CountLine++;
                    Time.timeScale = 1;
                    _lineShow.text = Func._instance.CountLine.ToString();
                }
            }
            _lineRen = null;
        }
        else if (_choicePen == 3)
        {
            float v = _getLineLength();
            if (v < 0 && _line != null)
            {
                Destroy(_line.gameObject);
            }
            else
            {
                if (_line != null)
                {
                    Rigidbody2D rb2d = _line.gameObject.GetComponent<Rigidbody2D>();
                    if (rb2d == null)
                    {
                        rb2d = _line.gameObject.GetComponent<Rigidbody2D>();
                    }
                    rb2d.constraints = RigidbodyConstraints2D.None;
                    rb2d.isKinematic = false;
                    // Pen 3 mass is computed as for pen 0 but with drag 1; at zero length the caps
                    // are also destroyed.
                    rb2d.mass = v * 0.001f * _line.LineThickness;
                    rb2d.drag = 1;
                    rb2d.angularDrag = 0.05f;
                    rb2d.gravityScale = 1;
                    _line.transform.localPosition = new Vector3(_line.transform.localPosition.x, _line.transform.position.y, 0);
                    float t = _getLineLength();
                    if (t != 0)
                    {
                        _addPolygonCollider();
                    }
                    if (t == 0)
                    {
                        rb2d.mass = _line.LineThickness / 2 * 0.1f;
                        Destroy(_imgStart);
                        Destroy(_imgEnd);
                    }
                    // The end cap turns once, toward the last point, searching back from the end,
                    // that lies at least a quarter thickness from it. It uses the same
                    // signed-angle method as the start cap in _drawLine.
                    for (int i = _line.numPositions - 1; i > 0; i--)
                    {
                        float distance1 = Vector2.Distance(_imgEnd.transform.localPosition, _line.GetPosition(i));
                        if (distance1 >= _line.LineThickness / 4 && !_isXoayEndImg)
                        {
                            _isXoayEndImg = true;
                            Vector3 towards2 = _imgEnd.transform.localPosition - new Vector3(_line.GetPosition(i).x, _line.GetPosition(i).y, 0);
                            float angle2 = Vector3.Angle(towards2, Vector3.right);
                            if (Mathf.Abs(angle2) > 180) { angle2 = 360 - Mathf.Abs(angle2); }
                            else { angle2 = Mathf.Abs(angle2); }
                            Vector3 cs2 = Vector3.Cross(towards2, Vector3.right);
                            angle2 *= Mathf.Sign(cs2.z) * (-1);
                            _imgEnd.transform.eulerAngles = new Vector3(0, 0, angle2);
                        }

                    }
                    // Both turn guards are reset so the next stroke's caps can turn again.
                    _isXoay = false;
                    _isXoayEndImg = false;
                    Func._instance.CountLine++;
                    _lineShow.text = Func._instance.CountLine.ToString();
                    Time.timeScale = 1;


                    // The caps stay as children of the line; only the references are dropped.
                    _imgEnd = null;
                    _imgStart = null;
                }
            }
            _line = null;
        }
        else if (_choicePen == 2)
        {
            float v = _getLineLength();
            if (v < 0 && _line != null)
            {
                Destroy(_line.gameObject);
            }
            else
            {
                if (_line != null)
                {
                    Rigidbody2D rb2d = _line.gameObject.GetComponent<Rigidbody2D>();
                    if (rb2d == null)
                    {
                        rb2d = _line.gameObject.GetComponent<Rigidbody2D>();
                    }
                    rb2d.constraints = RigidbodyConstraints2D.None;
                    rb2d.isKinematic = false;
                    // Pen 2 matches pen 3, except that caps are kept at zero length and only the
                    // start-cap guard is reset.
                    rb2d.mass = v * 0.001f * _line.LineThickness;
                    rb2d.drag = 1;
                    rb2d.angularDrag = 0.05f;
                    rb2d.gravityScale = 1;
                    _line.transform.localPosition = new Vector3(_line.transform.localPosition.x, _line.transform.position.y, 0);
                    float t = _getLineLength();
                    if (t != 0)
                    {
                        _addPolygonCollider();
                    }
                    if (t == 0)
                    {
                        rb2d.mass = _line.LineThickness / 2 * 0.1f;
                    }
                    _isXoay = false;
                    Func._instance.CountLine++;
                    _lineShow.text = Func._instance.CountLine.ToString();
                    Time.timeScale = 1;
                    _imgEnd = null;
                    _imgStart = null;
                }
            }
            _line = null;
        }
    }

    /// <summary>
    /// Sums the segment lengths of the current pen's line in local units. It returns 0 when no line
    /// exists or the line has fewer than two points.
    /// </summary>
    float _getLineLength()
    {
        float v = 0;
        if (_choicePen == 0 || _choicePen == 2||_choicePen==3)
        {
            if (_line == null)
            {
                return 0;
            }
            for (int i = 0; i < _line.numPositions - 1; i++)
            {
                v += Vector2.Distance(_line.GetPosition(i), _line.GetPosition(i + 1));
            }
        }
        else if (_choicePen == 1)
        {
            if (_lineRen == null)
            {
                return 0;
            }
            for (int i = 0; i < _lineRen.positionCount - 1; i++)
            {
                v += Vector2.Distance(_lineRen.GetPosition(i), _lineRen.GetPosition(i + 1));
            }
        }
        return v;
    }


    /// <summary>
    /// Rebuilds the line's collider as one closed polygon path, a band of half the line width on
    /// each side of every segment. The first call after _isPolySet is set also fetches or adds the
    /// PolygonCollider2D and routes it into a CompositeCollider2D with polygon geometry and
    /// synchronous generation, on the body that already has the Rigidbody2D.
    /// </summary>
    void _addPolygonCollider()
    {
        if (_choicePen == 0 || _choicePen == 3 ||_choicePen==2)
        {
            if (_isPolySet)
            {
                poly = _line.gameObject.GetComponent<PolygonCollider2D>();
                if (poly == null)
                {
                    poly = _line.gameObject.AddComponent<PolygonCollider2D>();
                }
                if (!poly.usedByComposite)
                {
                    poly.usedByComposite = true;
                }
                CompositeCollider2D c = _line.gameObject.GetComponent<CompositeCollider2D>();
                if (c == null)
                {
                    c = _line.gameObject.AddComponent<CompositeCollider2D>();
                    c.geometryType = CompositeCollider2D.GeometryType.Polygons;
                    c.generationType = CompositeCollider2D.GenerationType.Synchronous;
                }
                _isPolySet = false;
            }

            // Each segment contributes four points, so n positions give 4(n-1) slots and one
            // position gives an empty path. Example: n=3 gives 8 points.
            Vector2[] _points = new Vector2[_line.numPositions * 4 - 4];
            int _count = 0;
            int _pointsCount = _points.Length - 1;
            for (int i = 1; i < _line.numPositions; i++)
            {
                Vector2 posi = _line.GetPosition(i - 1);
                Vector2 posi1 = _line.GetPosition(i);
                // This is the left-hand perpendicular (-dy, dx) of the segment, scaled to half the
                // template thickness. A segment from (0,0) to (10,0) at thickness 10 gives (0,5).
                Vector2 _normal = new Vector2(posi.y - posi1.y, posi1.x - posi.x).normalized * _lineInstance.LineThickness / 2;
                Vector2 z = posi + _normal;
                Vector2 z1 = posi1 + _normal;
                Vector2 z2 = posi - _normal;
                Vector2 z3 = posi1 - _normal;
                // The + side fills the array from the front and the - side from the back, so the
                // path runs along one side and returns along the other. For points a, b, c,
                // indices 0..3 hold a+, b+, b+, c+ and indices 4..7 hold c-, b-, b-, a-.
                _points[_count] = z;
                _points[_count + 1] = z1;
                _points[_pointsCount - _count] = z2;
                _points[_pointsCount - (_count + 1)] = z3;
                _count += 2;
            }
            poly.SetPath(0, _points);
        }
        else if (_choicePen == 1)
        {
            if (_isPolySet)
            {
                poly = _lineRen.gameObject.GetComponent<PolygonCollider2D>();
                if (poly == null)
                {
                    poly = _lineRen.gameObject.AddComponent<PolygonCollider2D>();
                }
                if (!poly.usedByComposite)
                {
                    poly.usedByComposite = true;
                }
                CompositeCollider2D c = _lineRen.gameObject.GetComponent<CompositeCollider2D>();
                if (c == null)
                {
                    c = _lineRen.gameObject.AddComponent<CompositeCollider2D>();
                    c.geometryType = CompositeCollider2D.GeometryType.Polygons;
                    c.generationType = CompositeCollider2D.GenerationType.Synchronous;
                }
                _isPolySet = false;
            }

            Vector2[] _points = new Vector2[_lineRen.positionCount * 4 - 4];
            int _count = 0;
            int _pointsCount = _points.Length - 1;
            for (int i = 1; i < _lineRen.positionCount; i++)
            {
                Vector2 posi = _lineRen.GetPosition(i - 1);
                Vector2 posi1 = _lineRen.GetPosition(i);
                // The pen 1 half width is 0.9 times the template widthMultiplier, the same as the
                // circle colliders.
                Vector2 _normal = new Vector2(posi.y - posi1.y, posi1.x - posi.x).normalized * _lineRenderInstance.widthMultiplier * 1.8f / 2; Vector2 z = posi + _normal;
                Vector2 z1 = posi1 + _normal;
                Vector2 z2 = posi - _normal;
                Vector2 z3 = posi1 - _normal;
                _points[_count] = z;
                _points[_count + 1] = z1;
                _points[_pointsCount - _count] = z2;
                _points[_pointsCount - (_count + 1)] = z3;
                _count += 2;
            }
            poly.SetPath(0, _points);
        }
    }

    /// <summary>
    /// Moves from start toward end but stops distance short along the surface normal. Ah is the
    /// normal component of end minus start. If Ah is within distance, start is returned; otherwise
    /// the result is Lerp(start, end, 1 - distance/Ah). Example: Ah 1 and distance 0.2 give t 0.8,
    /// leaving a normal component of 0.8.
    /// </summary>
    Vector2 _clampBySurface(Vector2 start, Vector2 end, Vector2 normal, float distance = 0.2f)
    {
        Vector2 lineV = end - start;
        float angle = Vector2.Angle(lineV, normal);
        float Ah = Mathf.Abs(lineV.magnitude * Mathf.Cos(angle * Mathf.Deg2Rad));
        if (Ah <= distance)
        {
            return start;
        }
        float k = Mathf.Min(1, distance / Ah);
        return Vector2.Lerp(start, end, 1 - k);
    }

    /// <summary>
    /// Returns the counterclockwise angle of v from +x, in degrees from 0 up to 360. Atan2(x, y)
    /// measures from +y, so subtracting 90 and negating converts it, and the v.x&lt;0 branch first
    /// lifts negative results by 360. Examples: (1,0) gives 0, (0,1) gives 90, (-1,0) gives 180 and
    /// (0,-1) gives 270.
    /// </summary>
    float _vectorToAngle(Vector2 v)
    {
        float ans;
        if (v.x < 0)
        { ans = 360 - Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg * -1; }
        else
        {
            ans = Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg;
        }
        ans -= 90f;
        ans = -ans;
        if (ans >= 360)
        {
            ans -= 360;
        }
        if (ans < 0)
        {
            ans += 360;
        }
        return ans;
    }

    /// <summary>
    /// Wraps an angle into 0 up to 360. C# % keeps the sign, so -90 % 360 is -90, which becomes
    /// 270; 360 becomes 0.
    /// </summary>
    float _normalizeAngle(float a)
    {
        float temp = a % 360;
        if (temp < 0)
        {
            temp += 360;
        }
        return temp;
    }
}
