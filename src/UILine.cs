using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stroke of one drawn line: thickness, colour and its points in the parent's space. It holds the
/// stroke; drawing it is the renderer's.
/// </summary>
public class UILine : MonoBehaviour {
    public float LineThickness;
    public int sizeOf;
    public Color color;
    public List<Vector2> _points = new List<Vector2>();
    /// <summary>
    /// Setting it grows or cuts the point list, keeping the points already there.
    /// </summary>
    public int numPositions {
        get { return _points.Count; }
        set {
            while (_points.Count < value) {
                _points.Add(Vector2.zero);
            }
            _points.RemoveRange(value, _points.Count - value);
        }
    }
    public void SetPosition(int index, Vector2 position) {
        _points[index] = position;
    }
    public Vector2 GetPosition(int index) {
        return _points[index];
    }
}
