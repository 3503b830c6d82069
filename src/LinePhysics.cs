/*
 * Turns mouse drags into physical strokes. On press it restyles the template for the chosen pen
 * and decides whether a stroke may start. While the button is held it extends the current stroke
 * point by point, sliding the tip along obstacles it meets. On release it makes the stroke a
 * dynamic body with a mass derived from its length. Pens 0, 2 and 3 build on a UILine held in
 * _line, and pen 1 on a LineRenderer held in _lineRen. Both kinds share _endCircleCollider, whose
 * offset marks the tip and is cast toward the cursor. They also share _isPolySet and poly, which
 * let _addPolygonCollider attach colliders once per stroke and rewrite the outline after that.
 */
using System.Collections.Generic;
using UnityEngine;

public class LinePhysics : MonoBehaviour {
	/// <summary>
	/// Set to this component in Start; if several instances run Start, the last one is kept.
	/// </summary>
	public static LinePhysics _instance;
	/// <summary>
	/// Re-read from Func._instance on every press; 0, 2 and 3 draw with the UILine template, 1 with
	/// the LineRenderer template.
	/// </summary>
	public int _choicePen;
    public Material _mater;
    public PhysicsMaterial2D _linePhysic;
    /// <summary>
    /// Colliders with these tags are skipped by every cast and overlap test, so they neither block
    /// a stroke's start nor stop its tip.
    /// </summary>
    public string[] _ignoreTags;
    /// <summary>
    /// A press that lands on a collider with one of these tags cannot start a stroke until the next
    /// press.
    /// </summary>
    public string[] _unDraw;
	/// <summary>
	/// Cleared on each press; nothing else here reads or fills it.
	/// </summary>
	public List<Vector2> _lineList;
    public GameObject[] _pen;
    public MiniCam _minCam;
    public UILabel _lineShow;

    /// <summary>
    /// Hidden template taken from child 0; each UILine stroke is a clone of it, styled in Start and
    /// on each press.
    /// </summary>
    UILine _lineInstance;
    /// <summary>
    /// Hidden template taken from child 1; pen 1 strokes are clones, and its widthMultiplier sizes
    /// their colliders.
    /// </summary>
    LineRenderer _lineRenderInstance;
    /// <summary>
    /// The pen 1 stroke being drawn; null between strokes, which is what lets the next press create
    /// a new one.
    /// </summary>
    LineRenderer _lineRen;
    /// <summary>
    /// Cursor position in local space on the previous held frame; any change clears _lineSleep.
    /// </summary>
    Vector2 _lastPos;
    /// <summary>
    /// The UILine stroke being drawn; null between strokes.
    /// </summary>
    UILine _line;
    /// <summary>
    /// Local press point; while the cursor overlaps an obstacle it is moved to the cursor, so the
    /// stroke starts from the last blocked spot.
    /// </summary>
    Vector2 _startPos;
    /// <summary>
    /// False when the press landed on an _unDraw collider, which stops _touchDrag from creating a
    /// stroke for that press.
    /// </summary>
    bool _isStartPos = true;
    /// <summary>
    /// Set when the tip fails to advance; Update clears it only after the cursor moves, so a stuck
    /// tip is not retried every frame.
    /// </summary>
    bool _lineSleep; //true means the line is not allow to extend
    /// <summary>
    /// Passed as the check flag to the draw methods: a 5-unit minimum step, with sleeping and
    /// sliding allowed.
    /// </summary>
    bool useTight = true;

    /// <summary>
    /// Pen image that follows the tip for pens 2 and 3; released, not destroyed, when the stroke
    /// ends.
    /// </summary>
    GameObject _imgEnd;
    /// <summary>
    /// Set once the start image has been rotated, so later points do not turn it again; reset in
    /// _endLine for pens 2 and 3.
    /// </summary>
    bool _isXoay = false;
    /// <summary>
    /// Same guard for the end image, which is only turned in _endLine for pen 3.
    /// </summary>
    bool _isXoayEndImg = false;
    /// <summary>
    /// True means the next _addPolygonCollider call must fetch or add the polygon and composite
    /// colliders; set at each stroke creation and end.
    /// </summary>
    bool _isPolySet = true;


    /// <summary>
    /// Tip collider of the current stroke; its offset always equals the last added point, and cast
    /// sweeps it toward the cursor.
    /// </summary>
    CircleCollider2D _endCircleCollider;
    GameObject _imgStart;
    /// <summary>
    /// Polygon collider of the current stroke, cached by _addPolygonCollider and cleared in
    /// _endLine.
    /// </summary>
    PolygonCollider2D poly;

    private void Awake()
    {

    }
    // Use this for initialization
    void Start () {
        _instance = this;
        _choicePen = Func._instance.ChoicePen;
        // Child 0 must carry a UILine and child 1 a LineRenderer, or these lookups return null and
        // the next calls throw.
        _lineInstance = transform.GetChild(0).GetComponent<UILine>();
        _lineInstance.gameObject.SetActive(false);
        _lineRenderInstance = transform.GetChild(1).GetComponent<LineRenderer>();
        _lineRenderInstance.gameObject.SetActive(false);
        // Pen 1, or any value other than 0, 2 and 3, leaves the UILine template as it is.
        if (_choicePen == 0)
        {
	        _lineInstance.LineThickness = 10;
	        _lineInstance.sizeOf = 2;
	        _lineInstance.color = new Color32(255, 255, 255, 255);

        }
        else if(_choicePen == 3)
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
        // The stroke counter label starts at zero; _endLine writes Func._instance.CountLine into
        // it.
        _lineShow.text = "0";
	}
	
	// Update is called once per frame
	void Update () {

        // All stroke points are kept in this object's local space; world positions are only used
        // for physics queries.
        Vector2 screenWP = transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));

        if (Input.GetMouseButtonDown(0))
        {
	        // Restyling on each press means a pen change made between strokes applies to the next
	        // clone.
	        _choicePen = Func._instance.ChoicePen;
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
            
            // The _unDraw test takes a world point, so the local cursor is converted back first.
            if (_isColliderOverlapPoint(transform.TransformPoint(screenWP), _unDraw))
            {
                _isStartPos = false;
            }
            else {
                _isStartPos = true;
                _startPos = screenWP;
            }
        }

        if (Input.GetMouseButton(0))
        {
            // Only real cursor movement wakes a sleeping stroke, so a held, motionless cursor adds
            // nothing.
            if(_lastPos != screenWP)
            {
                _lineSleep = false;
            }
            _touchDrag(screenWP);
            _lastPos = screenWP;
        }

        if (Input.GetMouseButtonUp(0))
        {
            _endLine();
        }
    }

    /// <summary>
    /// Either starts a stroke, once the cursor and press point allow it, or extends the existing
    /// one. The first half handles the UILine pens and the second half the LineRenderer pen; for
    /// pens other than 1 the second half reaches _drawLine1, which returns at once because _lineRen
    /// is null.
    /// </summary>
    private void _touchDrag(Vector2 mouseWP)
    {
        
        Vector2 mW = transform.TransformPoint(mouseWP);
        if (_line == null)
        {
            if(_choicePen == 0 || _choicePen == 2|| _choicePen == 3)
            {
                if (_isStartPos)
                {
                    // Probe radius is a quarter of the thickness plus a ninth of that; thickness
                    // 10 gives 2.5 + 0.278 = 2.78.
                    float radius = _lineInstance.LineThickness / 4f;
                    radius += radius / 9f;
                    // No stroke is created while the cursor circle touches a non-ignored collider.
                    if (!_isOverlapCollider(mW, radius, _ignoreTags))
                    {
                        // The cursor is free but the press point is blocked, so a circle is swept
                        // from the cursor back toward the press point. The hit's centroid, the
                        // circle centre at contact, becomes the first point, and the stroke begins
                        // just outside the obstacle.
                        if (_isOverlapCollider(transform.TransformPoint(_startPos), radius, _ignoreTags))
                        {
                            RaycastHit2D hit2D =
                                circleCast(mW, radius, transform.TransformPoint(
                                    _startPos), _ignoreTags);
                            if (hit2D.transform != null)
                            {
                                _createLine(new Vector2[]
                                {
                                    transform.InverseTransformPoint(hit2D.centroid),
                                    mouseWP
                                });
                            }
                            else
                            {
                                // Nothing was met on the way back, so the stroke starts at the
                                // cursor alone.
                                _createLine(new Vector2[]
                                {
                                    mouseWP
                                });
                            }
                        }
                        else
                        {
                            _createLine(new Vector2[]
                            {
                            mouseWP
                            });
                        }
                    }
                    else
                    {
                        // Still blocked: drag the start point along so the cast above has a nearby
                        // origin once the cursor comes free.
                        _startPos = mouseWP;
                    }
                }
               
            }            
        }
        else
        {
		    _drawLine(mouseWP, useTight);
        }
		//--------------------------------//
        if (_lineRen == null && _choicePen == 1)
        {
            if (_isStartPos)
            {
                float radius = _lineRenderInstance.widthMultiplier / 2f;
                radius += radius / 9f;
                if (!_isOverlapCollider(mW, radius, _ignoreTags))
                {
                    if (_isOverlapCollider(transform.TransformPoint(_startPos), radius, _ignoreTags))
                    {
                        RaycastHit2D hit2D =
                            circleCast(mW, radius, transform.TransformPoint(
                                _startPos), _ignoreTags);
                        if (hit2D.transform != null)
                        {
                            _createLine(new Vector2[]
                            {
                                transform.InverseTransformPoint(hit2D.centroid),
                                mouseWP
                            });
                        }
                        else
                        {
                            _createLine(new Vector2[]
                            {
                            mouseWP
                            });
                        }
                    }
                    else
                    {
                        _createLine(new Vector2[]
                        {
                        mouseWP
                        });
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
            _drawLine1(mouseWP, useTight);
        }
    }

    /// <summary>
    /// Tries to add one point toward posi and returns whether it did. The tip circle is swept from
    /// its offset to the target. If the path is clear, the target is appended when it is at least s
    /// away. If a surface is hit, the point where the tip meets it, kept 0.2 off the surface, is
    /// appended. When that point is too close to the tip, the method recurses once to slide along
    /// the surface.
    /// </summary>
    private bool _drawLine(Vector2 posi, bool check = true)
    {
        if (_line == null || _lineSleep) return false;
        _line.transform.localScale = Vector2.one;
        Vector2 worldPoint = transform.TransformPoint(posi);
        RaycastHit2D hit2D = cast(_endCircleCollider, worldPoint, _ignoreTags);
        bool isDraw = false;
        if (hit2D.transform == null)
        {
            // The recursive slide call passes check false, which drops the minimum step to 0.1 and
            // prevents a second level of sliding or sleeping.
            var s = check ? 5f : 0.1f;
            Vector2 vector = posi - _endCircleCollider.offset;
	        // The posi != _startPos test also stops the press point from being appended again as a
	        // new point.
	        if (vector.magnitude >= s && posi != _startPos)
            {
                _minCam._minCamMove(posi);
	            _line.numPositions++;                                                                                             
                _line.SetPosition(_line.numPositions - 1, posi);
                // Moving the tip collider to the new point makes the next cast start from it.
                _endCircleCollider.offset = posi;
                // xoay luoi rua
                if (_line.numPositions > 1 && _imgStart != null && _imgEnd != null)
                {
                    // Turns the start image once. The first point at least a quarter-thickness
                    // away from the image gives dir, which points from that point back to the
                    // start. Vector3.Angle gives 0 to 180, and the sign of the cross product's z
                    // picks the turn direction. For a point straight above the start, dir is
                    // (0,-d), the angle is 90 and z is +d, giving -90. The image's x axis then
                    // lies along dir.
                    for (int i = 1; i <= _line.numPositions - 1; i++)
                    {
                        float a = Vector2.Distance(_imgStart.transform.localPosition, _line.GetPosition(i));
                        if ((a >= _line.LineThickness / 4f) && (_isXoay == false))
                        {
                            _isXoay = true;
                            Vector3 dir = _imgStart.transform.localPosition - new Vector3(_line.GetPosition(i).x, _line.GetPosition(i).y, 0);
                            float angle_with_dir = Vector3.Angle(dir, Vector3.right);
                            if (Mathf.Abs(angle_with_dir) > 180f)
                            {
                                angle_with_dir = 360f - Mathf.Abs(angle_with_dir);
                            }
                            else
                            {
                                angle_with_dir = Mathf.Abs(angle_with_dir);
                            }
                            Vector3 t = Vector3.Cross(dir, Vector3.right);
                            angle_with_dir *= -Mathf.Sign(t.z);
                            _imgStart.transform.eulerAngles = new Vector3(0, 0, angle_with_dir);

                        }
                    }
                    if (_imgEnd != null)
                    {
                        _imgEnd.transform.localPosition = posi;
                    }

                }
                // The collider outline is rebuilt after each added point, so the stroke blocks
                // other bodies while it is drawn.
                _addPolygonCollider();

                isDraw = true;
            }
            else if (check)
            {
                // The cursor is within 5 of the tip: stop extending until the cursor moves.
                _lineSleep = true;
            }

        }
        else
        {
            // pos is the hit centroid shifted by the tip offset as a world vector; _clampBySurface
            // then stops short of it so the new point keeps 0.2 off the surface along the normal.
            Vector2 offsetColl = transform.TransformVector(_endCircleCollider.offset);
            Vector2 pos = hit2D.centroid + offsetColl;

            Vector2 pos2 = transform.TransformPoint(_endCircleCollider.offset);
            Vector2 hitPos = transform.InverseTransformPoint(_clampBySurface(pos2, pos, hit2D.normal, 0.2f));

            Vector2 off = hitPos - _endCircleCollider.offset;
            // Only moves larger than 0.1 count, so a tip already resting on the surface falls
            // through to sliding.
            if (off.magnitude > 0.1f)
            {
                /* draw on surface */
                _line.numPositions++;
                _line.SetPosition(_line.numPositions - 1, hitPos);
                _endCircleCollider.offset = hitPos;
                isDraw = true;
            }
            else if (check)
            {
                // Slides along the surface. ha is 90 minus the angle from the inward normal to the
                // cursor direction, so the cosine gives the cursor offset's component along the
                // surface. With length 8 at 30 degrees from the normal, ha is 60 and tiep is 4. It
                // is capped at 5 while its sign is kept.
                Vector2 toPosi = worldPoint - pos2;
                float toPosiAn = _vectorToAngle(toPosi);
                float normalAn = _vectorToAngle(-hit2D.normal);
                float ha = _normalAn(90f - (toPosiAn - normalAn));
                if (Mathf.Abs(ha) <= 180f)
                {
                    float tiep = toPosi.magnitude * Mathf.Cos(ha * Mathf.Deg2Rad);
                    tiep = _getSign(tiep) * Mathf.Min(5f, Mathf.Abs(tiep));
                    // The tangent is the hit normal turned -90 degrees about z; a negative tiep
                    // moves the other way along it.
                    Vector2 tiepPhuyno = Quaternion.Euler(0, 0, -90f) * hit2D.normal;
                    Vector2 tiepPhuPos2 = pos2 + tiepPhuyno.normalized * tiep;
                    bool isDra = _drawLine(transform.InverseTransformPoint(tiepPhuPos2), false);
                    // The slide added nothing either, so the stroke sleeps until the cursor moves.
                    if (!isDra)
                    {
                        _lineSleep = true;
                    }
                }
            }
        }
        return isDraw;
    }
    /// <summary>
    /// Counterpart of _drawLine for the LineRenderer stroke, with the same cast, step, clamp and
    /// slide rules but without the press-point test or pen images.
    /// </summary>
    private bool _drawLine1(Vector2 posi, bool check = true)
    {
        if (_lineRen == null || _lineSleep) return false;
        _lineRen.transform.localScale = Vector2.one;
        Vector2 worldPoint = transform.TransformPoint(posi);
        RaycastHit2D hit2D = cast(_endCircleCollider, worldPoint, _ignoreTags);
        bool isDraw = false;
        if (hit2D.transform == null)
        {
            var s = check ? 5f : 0.1f;
            Vector2 vector = posi - _endCircleCollider.offset;
            if (vector.magnitude >= s)
            {
                _minCam._minCamMove(posi);
                _lineRen.positionCount++;
                _lineRen.SetPosition(_lineRen.positionCount - 1, posi);
                _endCircleCollider.offset = posi;
                _addPolygonCollider();

                isDraw = true;
            }
            else if (check)
            {
                _lineSleep = true;
            }
        }
        else
        {
            Vector2 offsetColl = transform.TransformVector(_endCircleCollider.offset);
            Vector2 pos = hit2D.centroid + offsetColl;

            Vector2 pos2 = transform.TransformPoint(_endCircleCollider.offset);
            Vector2 hitPos = transform.InverseTransformPoint(_clampBySurface(pos2, pos, hit2D.normal, 0.2f));

            Vector2 off = hitPos - _endCircleCollider.offset;
            if (off.magnitude > 0.1f)
            {
                /* draw on surface */
                _lineRen.positionCount++;
                _lineRen.SetPosition(_lineRen.positionCount - 1, hitPos);
                _endCircleCollider.offset = hitPos;
                isDraw = true;
            }
            else if (check)
            {
                Vector2 toPosi = worldPoint - pos2;
                float toPosiAn = _vectorToAngle(toPosi);
                float normalAn = _vectorToAngle(-hit2D.normal);
                float ha = _normalAn(90f - (toPosiAn - normalAn));
                if (Mathf.Abs(ha) <= 180f)
                {
                    float tiep = toPosi.magnitude * Mathf.Cos(ha * Mathf.Deg2Rad);
                    tiep = _getSign(tiep) * Mathf.Min(5f, Mathf.Abs(tiep));
                    Vector2 tiepPhuyno = Quaternion.Euler(0, 0, -90f) * hit2D.normal;
                    Vector2 tiepPhuPos2 = pos2 + tiepPhuyno.normalized * tiep;
                    bool isDra = _drawLine1(transform.InverseTransformPoint(tiepPhuPos2), false);
                    if (!isDra)
                    {
                        _lineSleep = true;
                    }
                }
            }
        }
        return isDraw;
    }
    /// <summary>
    /// Zero counts as positive, so a zero tangent length stays zero after the cap.
    /// </summary>
    private int _getSign(float p)
    {
        return p >= 0 ? 1 : -1;
    }
    /// <summary>
    /// Sweeps a circle from Pos to dest and returns the first hit, in the returned order, whose
    /// collider tag is not ignored. If there is none, it returns an empty hit whose transform is
    /// null; callers test for that.
    /// </summary>
    private RaycastHit2D circleCast(Vector2 Pos, float radius, Vector2 dest, string[] ignoreTags)
    {
        Vector2 offset = dest - Pos;

        // A zero-length offset gives a zero distance, so only colliders already overlapping Pos
        // can be reported.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(Pos, radius, offset, offset.magnitude);

        foreach (RaycastHit2D hit in hits)
        {
            if (!_isExist(hit.collider.transform.tag, ignoreTags))
            {
                return hit;
            }
        }
        return new RaycastHit2D();
    }
    /// <summary>
    /// Sweeps the given collider's shape from its offset's world position to worldPoint and returns
    /// the first non-ignored hit, or an empty hit. The fixed buffer means at most 20 hits are
    /// examined per call.
    /// </summary>
    private RaycastHit2D cast(CircleCollider2D coll, Vector2 worldPoint, string[] tags)
    {
        Vector2 worldPos = coll.transform.TransformPoint(coll.offset);
        RaycastHit2D[] hits = new RaycastHit2D[20];

        Vector2 dir = worldPoint - worldPos;
        int num = coll.Cast(dir, hits, dir.magnitude);
        int i = 0;
        for (; i < num; i++)
        {
            if (!_isExist(hits[i].collider.transform.tag, tags))
                return hits[i];
        }
        return new RaycastHit2D();
    }
    /// <summary>
    /// Builds a new stroke object from one or two local points: posi[0] is the start, and the last
    /// entry is the tip. It carries a kinematic Rigidbody2D, so gravity leaves it alone until
    /// _endLine, plus one circle collider fixed at the start and a second, _endCircleCollider, at
    /// the tip. _isPolySet is raised so the next outline call attaches colliders to this new
    /// object.
    /// </summary>
    private void _createLine(Vector2[] posi)
    {
        _isPolySet = true;
        // The level's countdown starts with the first stroke.
        Func._instance.IsCheck = true;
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
            Rigidbody2D rb = _line.gameObject.GetComponent<Rigidbody2D>();
            rb.sharedMaterial = _linePhysic;
            rb.isKinematic = true;
            CircleCollider2D coll = _line.gameObject.AddComponent<CircleCollider2D>();
            _endCircleCollider = _line.gameObject.AddComponent<CircleCollider2D>();
            // Collider radius is half the template thickness: 10 gives 5.
            coll.radius = _lineInstance.LineThickness / 2f;
            coll.offset = posi[0];
            _minCam._minCamMove(posi[0]);
            // One extra position is appended and set to the last input point, so even a single input
            // point produces two positions and a zero-length segment.
            _line.numPositions++;
            _line.SetPosition(_line.numPositions - 1, posi[posi.Length - 1]);

            _endCircleCollider.radius = _lineInstance.LineThickness / 2f;
            _endCircleCollider.offset = posi[posi.Length - 1];

            // Input points fill the first slots; the extra slot already holds the last point, so
            // two inputs give p0, p1, p1.
            for (int i = 0; i < posi.Length; i++)
            {
                _line.SetPosition(i, posi[i]);
            }


            // Pen 3 adds start and end images from _pen[0], scaled to half the thickness; both
            // begin at the first point, and _drawLine moves the end one with the tip.
            if (_choicePen == 3)
            {

                _imgStart = Instantiate(_pen[0]);
                _imgStart.transform.SetParent(_line.transform);
                _imgStart.transform.localScale = new Vector2(_line.LineThickness / 2f, _line.LineThickness / 2f);
                _imgStart.transform.localPosition = _line.GetPosition(0);

                _imgEnd = Instantiate(_pen[0]);
                _imgEnd.transform.SetParent(_line.transform);
                _imgEnd.transform.localScale = new Vector2(_line.LineThickness / 2f, _line.LineThickness / 2f);
                _imgEnd.transform.localPosition = _line.GetPosition(0);


            }
        }

        else if (_choicePen == 1)
        {
            _lineRen = Instantiate(_lineRenderInstance);
            _lineRen.name = "Line";
            _lineRen.transform.SetParent(transform);
            // Flattens the clone onto z = 0 while keeping its x and y.
            _lineRen.transform.localPosition = new Vector3(_lineRen.transform.localPosition.x, _lineRen.transform.localPosition.y, 0);
            _lineRen.gameObject.SetActive(true);
            _lineRen.positionCount = posi.Length;
            _lineRen.gameObject.tag = "Line";
            _lineRen.transform.localScale = Vector2.one;
            _lineRen.gameObject.AddComponent<Rigidbody2D>();
            Rigidbody2D rb = _lineRen.gameObject.GetComponent<Rigidbody2D>();
            rb.sharedMaterial = _linePhysic;
            rb.isKinematic = true;
            CircleCollider2D coll = _lineRen.gameObject.AddComponent<CircleCollider2D>();
            _endCircleCollider = _lineRen.gameObject.AddComponent<CircleCollider2D>();
            // Radius is 0.9 times the template width: width 1 gives 0.9.
            coll.radius = _lineRen.widthMultiplier * 1.8f / 2f;
            coll.offset = posi[0];

            _endCircleCollider.radius = _lineRen.widthMultiplier * 1.8f / 2f;
            _endCircleCollider.offset = posi[posi.Length - 1];

            for (int i = 0; i < posi.Length; i++)
            {
                _lineRen.SetPosition(i, posi[i]);
            }

            // The LineRenderer always starts with two positions, the second at the last input point.
            _lineRen.positionCount = 2;
	        _lineRen.SetPosition(_lineRen.positionCount - 1, posi[posi.Length - 1]);
        }

        // Pen 2 uses _pen[1] images at full thickness scale, and this is the only UILine branch
        // that does not move the minimap camera to the start.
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
            Rigidbody2D rb = _line.gameObject.GetComponent<Rigidbody2D>();
            rb.sharedMaterial = _linePhysic;
            rb.isKinematic = true;
            CircleCollider2D coll = _line.gameObject.AddComponent<CircleCollider2D>();
            _endCircleCollider = _line.gameObject.AddComponent<CircleCollider2D>();
            coll.radius = _lineInstance.LineThickness / 2f;
            coll.offset = posi[0];

            _endCircleCollider.radius = _lineInstance.LineThickness / 2f;
            _endCircleCollider.offset = posi[posi.Length - 1];

            for (int i = 0; i < posi.Length; i++)
            {
                _line.SetPosition(i, posi[i]);
            }

            _line.numPositions++;
            _line.SetPosition(_line.numPositions - 1, posi[posi.Length - 1]);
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
    /// True when any collider under the point carries one of the tags. This is the reverse of
    /// _isOverlapCollider, which looks for colliders without the tags.
    /// </summary>
    private bool _isColliderOverlapPoint(Vector2 worldPos, string[] tags)
    {
        var cs = Physics2D.OverlapPointAll(worldPos);
        foreach (Collider2D c in cs)
        {
            if (_isExist(c.transform.tag, tags))
                return true;
        }
        return false;
    }
    /// <summary>
    /// A circle cast that starts inside a collider reports it, so the near-zero distance makes this
    /// an overlap test. It returns true when any collider touched by the circle lacks every ignored
    /// tag.
    /// </summary>
    private bool _isOverlapCollider(Vector2 mouseP, float radius, string[] tags)
    {
        var rays = Physics2D.CircleCastAll(mouseP, radius, new Vector2(0, 1), 0.00001f);
        foreach (var r in rays)
        {
            if (!_isExist(r.collider.transform.tag, tags))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Exact, case-sensitive match; an empty tag list matches nothing.
    /// </summary>
    private bool _isExist(string str, string[] strs)
    {
        for (int i = 0; i < strs.Length; i++)
        {
            if (str.Equals(strs[i]))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Finishes the stroke for the pen read at the last press, so the branch matches the one that
    /// created it. An existing stroke becomes a dynamic body with mass proportional to its length
    /// and thickness, and the counter and label go up by one. If there is no stroke, only the
    /// references are cleared.
    /// </summary>
    private void _endLine()
    {
        _minCam._minCamHide();
        _isPolySet = true;
        // Clearing poly and raising _isPolySet make the next stroke fetch its own colliders.
        poly = null;
        if (_choicePen == 0)
        {
            float len = _getLineLength();
            if (len < 0f && _line != null)
            {
                Destroy(_line.gameObject);
            }
            else if (_line != null)
            {
                var rb = _line.gameObject.GetComponent<Rigidbody2D>();
                rb.constraints = RigidbodyConstraints2D.None;
                rb.isKinematic = false;
                // Mass is length times thickness times 0.001: a 200-unit stroke 10 thick weighs 2.
                rb.mass = len * _line.LineThickness * 0.001f;
                rb.drag = 0.6f;
                rb.angularDrag = 0.05f;
                rb.gravityScale = 1f;
                _line.transform.localPosition = new Vector3(_line.transform.localPosition.x, _line.transform.localPosition.y, 0);
                float length = _getLineLength();
                // A stroke that never grew has zero length and keeps only its circle colliders; it
                // gets a mass of half the thickness times 0.1, which is 0.5 for thickness 10.
                if (length != 0)
                {
                    _addPolygonCollider();
                }

                if (length == 0)
                {
                    rb.mass = (_line.LineThickness / 2f) * 0.1f;
                }
                Func._instance.CountLine += 1;
                // Any time scale set elsewhere is reset to normal after each finished stroke.
                Time.timeScale = 1;
                _lineShow.text = Func._instance.CountLine.ToString();
            }
            _line = null;
        }

        if (_choicePen == 1)
        {
            float len = _getLineLength();
            if (len < 0f && _line != null)
            {
                Destroy(_lineRen.gameObject);
            }
            else if (_lineRen != null)
            {
                var rb = _lineRen.gameObject.GetComponent<Rigidbody2D>();
                rb.constraints = RigidbodyConstraints2D.None;
                rb.isKinematic = false;
                // The LineRenderer stroke weighs 1.2 times length times width times 0.001: length
                // 200 and width 1 give 0.24.
                rb.mass = len * _lineRen.widthMultiplier * 0.001f * 1.2f;
                rb.drag = 0.4f;
                rb.angularDrag = 0.05f;
                rb.gravityScale = 1f;
                _lineRen.transform.localPosition = new Vector3(_lineRen.transform.localPosition.x, _lineRen.transform.localPosition.y, 0);
                float length = _getLineLength();
                if (length != 0)
                {
                    _addPolygonCollider();
                }

                if (length == 0)
                {
                    rb.mass = _lineRen.widthMultiplier * 0.1f;
                }
                Func._instance.CountLine += 1;
                Time.timeScale = 1;
                _lineShow.text = Func._instance.CountLine.ToString();
            }
            _lineRen = null;
        }
        if (_choicePen == 3)
        {
	        float len = _getLineLength();
	        if (len < 0f && _line != null)
	        {
		        Destroy(_line.gameObject);
	        }
	        else if (_line != null)
	        {
		        var rb = _line.gameObject.GetComponent<Rigidbody2D>();
		        rb.constraints = RigidbodyConstraints2D.None;
		        rb.isKinematic = false;
		        rb.mass = len * 0.001f * _line.LineThickness;
		        rb.drag = 1f;
		        rb.angularDrag = 0.05f;
		        rb.gravityScale = 1f;
		        _line.transform.localPosition = new Vector3(_line.transform.localPosition.x, _line.transform.localPosition.y, 0);
		        float length = _getLineLength();
		        if (length != 0)
		        {
			        _addPolygonCollider();
		        }

		        if (length == 0)
		        {
			        rb.mass = (_line.LineThickness / 2f) * 0.1f;
			        Destroy(_imgStart);
			        Destroy(_imgEnd);
		        }
		        // Turns the end image once, using the last point at least a quarter-thickness away
		        // from it, with the same angle rule as the start image in _drawLine.
		        for (int i = (_line.numPositions - 1); i > 0; i--)
		        {
			        float a = Vector2.Distance(_imgEnd.transform.localPosition, _line.GetPosition(i));
			        if ((a >= _line.LineThickness / 4f) && (_isXoayEndImg == false))
			        {
				        _isXoayEndImg = true;
				        Vector3 dir = _imgEnd.transform.localPosition - new Vector3(_line.GetPosition(i).x, _line.GetPosition(i).y, 0);
				        float angle_with_dir = Vector3.Angle(dir, Vector3.right);
				        if (Mathf.Abs(angle_with_dir) > 180f)
				        {
					        angle_with_dir = 360 - Mathf.Abs(angle_with_dir);
				        }
				        else
				        {
					        angle_with_dir = Mathf.Abs(angle_with_dir);
				        }
				        Vector3 t = Vector3.Cross(dir, Vector3.right);
				        angle_with_dir *= -Mathf.Sign(t.z);
				        _imgEnd.transform.eulerAngles = new Vector3(0, 0, angle_with_dir);
			        }
		        }
		        // Guards reset and image references dropped so the next stroke gets fresh images;
		        // the old ones stay on this stroke.
		        _isXoay = false;
		        _isXoayEndImg = false;
		        Func._instance.CountLine += 1;
		        _lineShow.text = Func._instance.CountLine.ToString();
		        Time.timeScale = 1;
		        _imgEnd = null;
		        _imgStart = null;
	        }
	        _line = null;
        }
        if (_choicePen == 2)
        {
	        float len = _getLineLength();
	        if (len < 0f && _line != null)
	        {
		        Destroy(_line.gameObject);
	        }
	        else if (_line != null)
	        {
		        var rb = _line.gameObject.GetComponent<Rigidbody2D>();
		        rb.constraints = RigidbodyConstraints2D.None;
		        rb.isKinematic = false;
		        rb.mass = len * 0.001f * _line.LineThickness;
		        rb.drag = 1f;
		        rb.angularDrag = 0.05f;
		        rb.gravityScale = 1f;
		        _line.transform.localPosition = new Vector3(_line.transform.localPosition.x, _line.transform.localPosition.y,
			        0);
		        float length = _getLineLength();
		        if (length != 0)
		        {
			        _addPolygonCollider();
		        }

		        if (length == 0)
		        {
			        rb.mass = (_line.LineThickness / 2f) * 0.1f;
		        }

		        // Pen 2 never turns its end image, so only the start guard needs resetting.
		        _isXoay = false;
		        Func._instance.CountLine += 1;
		        _lineShow.text = Func._instance.CountLine.ToString();
		        Time.timeScale = 1;
		        _imgEnd = null;
		        _imgStart = null;
	        }
	        _line = null;
        }
    }

    /// <summary>
    /// Sums the segment lengths of the current stroke, or returns 0 without one; points (0,0),
    /// (3,4), (3,4) give 5.
    /// </summary>
    private float _getLineLength()
    {
        float len = 0f;
        if (_choicePen == 0 || _choicePen == 2 || _choicePen == 3)
        {
            if (_line == null) return 0;
            for (int i = 0; i < _line.numPositions - 1; i++)
            {
                len += Vector2.Distance(_line.GetPosition(i), _line.GetPosition(i + 1));
            }
        }
        else if (_choicePen == 1)
        {
            if (_lineRen == null) return 0;
            for (int i = 0; i < _lineRen.positionCount - 1; i++)
            {
                len += Vector2.Distance(_lineRen.GetPosition(i), _lineRen.GetPosition(i + 1));
            }
        }
        return len;

    }

    /// <summary>
    /// Rebuilds the current stroke's outline as one closed polygon. Each segment is offset by half
    /// the thickness along its left normal. The left-side points fill the array from the front and
    /// the right-side points from the back, so the path runs out along one side and back along the
    /// other. The polygon feeds a CompositeCollider2D, which needs the Rigidbody2D added in
    /// _createLine.
    /// </summary>
    private void _addPolygonCollider()
    {
        if (_choicePen == 0 || _choicePen == 3 || _choicePen == 2)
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
                CompositeCollider2D com = _line.gameObject.GetComponent<CompositeCollider2D>();
                if (com == null)
                {
                    com = _line.gameObject.AddComponent<CompositeCollider2D>();
                    com.geometryType = CompositeCollider2D.GeometryType.Polygons;
                    // Synchronous generation rebuilds the composite as soon as the polygon's path
                    // changes, so each new point collides at once.
                    com.generationType = CompositeCollider2D.GenerationType.Synchronous;
                }
                _isPolySet = false;



            }

            // n positions give n-1 segments and 4 points each: three positions give 8. Segment one
            // fills slots 0, 1, 7 and 6, and segment two fills 2, 3, 5 and 4.
            Vector2[] colliderPoints = new Vector2[_line.numPositions * 4 - 4];
            int v = 0;
            int v2 = colliderPoints.Length - 1;

            for (int i = 1; i < _line.numPositions; i++)
            {
                Vector2 currentPosition = _line.GetPosition(i - 1);
                Vector2 nextPosition = _line.GetPosition(i);

                Vector2 offset;

                // The perpendicular (-dy, dx), normalised and scaled; for (0,0) to (10,0) at
                // thickness 10 it is (0,5). A zero-length segment normalises to zero, so its four
                // points collapse onto the line.
                offset = new Vector2(currentPosition.y - nextPosition.y, nextPosition.x - currentPosition.x).normalized * _lineInstance.LineThickness / 2f;

                Vector2 tri_1 = currentPosition + offset;
                Vector2 tri_2 = nextPosition + offset;
                Vector2 tri_3 = currentPosition - offset;
                Vector2 tri_4 = nextPosition - offset;

                colliderPoints[v] = tri_1;
                colliderPoints[v + 1] = tri_2;
                colliderPoints[v2 - v] = tri_3;
                colliderPoints[v2 - (v + 1)] = tri_4;

                v += 2;
            }
            poly.SetPath(0, colliderPoints);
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
                CompositeCollider2D com = _lineRen.gameObject.GetComponent<CompositeCollider2D>();
                if (com == null)
                {
                    com = _lineRen.gameObject.AddComponent<CompositeCollider2D>();
                    com.geometryType = CompositeCollider2D.GeometryType.Polygons;
                    com.generationType = CompositeCollider2D.GenerationType.Synchronous;
                }
                _isPolySet = false;



            }

            Vector2[] colliderPoints = new Vector2[_lineRen.positionCount * 4 - 4];
            int v = 0;
            int v2 = colliderPoints.Length - 1;

            for (int i = 1; i < _lineRen.positionCount; i++)
            {
                Vector2 currentPosition = _lineRen.GetPosition(i - 1);
                Vector2 nextPosition = _lineRen.GetPosition(i);

                Vector2 offset;

                // The half width is 0.9 times the template's widthMultiplier, matching the circle
                // colliders' radius.
                offset = new Vector2(currentPosition.y - nextPosition.y, nextPosition.x - currentPosition.x).normalized * _lineRenderInstance.widthMultiplier * 1.8f / 2f;

                Vector2 tri_1 = currentPosition + offset;
                Vector2 tri_2 = nextPosition + offset;
                Vector2 tri_3 = currentPosition - offset;
                Vector2 tri_4 = nextPosition - offset;

                colliderPoints[v] = tri_1;
                colliderPoints[v + 1] = tri_2;
                colliderPoints[v2 - v] = tri_3;
                colliderPoints[v2 - (v + 1)] = tri_4;

                v += 2;
            }
            poly.SetPath(0, colliderPoints);
        }
    }
    /// <summary>
    /// Moves from start toward end, stopping at distance along the normal short of end. toSur is
    /// the normal component of end - start. For start (0,0), end (0,-2) and normal (0,1), toSur is
    /// 2, so the result is 0.9 of the way, at (0,-1.8). When toSur is at most distance, start is
    /// returned and the caller adds nothing.
    /// </summary>
    private Vector2 _clampBySurface(Vector2 start, Vector2 end, Vector2 normal, float distance)
    {
        Vector2 newEnd = end - start;
        float an = Vector2.Angle(newEnd, normal);
        float toSur = Mathf.Abs((newEnd.magnitude) * Mathf.Cos(an * Mathf.Deg2Rad));
        if (toSur <= distance)
        {
            return start;
        }
        float lerpVal = Mathf.Min(1f, distance / toSur);
        return Vector2.Lerp(start, end, 1f - lerpVal);
    }
    /// <summary>
    /// Returns the counterclockwise angle from +x in degrees, in [0, 360): (1,0) gives 0, (0,1)
    /// gives 90, (-1,0) gives 180 and (0,-1) gives 270.
    /// </summary>
    private float _vectorToAngle(Vector2 v)
    {
        float angle;
        if (v.x < 0)
        {
            angle = 360 - (Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg * -1);
        }
        else
        {
            angle = Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg;
        }

        angle = angle - 90f;

        angle = angle * -1;

        if (angle >= 360)
        {
            angle = angle - 360;
        }

        if (angle < 0)
        {
            angle = angle + 360;
        }
        return angle;
    }


    /// <summary>
    /// Wraps any angle into [0, 360); C# % keeps the dividend's sign, so -30 becomes -30 and then
    /// 330.
    /// </summary>
    private float _normalAn(float a)
    {
        float _a = a % 360f;
        if (_a < 0)
        {
            _a += 360f;
        }
        return _a;
    }
}
