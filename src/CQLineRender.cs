/*
 * Draws a trail that follows the pointer while the user drags from this object. On release, it
 * calls ActionAfterFinish's CheckCompletion if the trail's end is within wucha of toPoint.
 * OnPointerDown starts the drag and clears the trail, and Update moves the trail's transform to
 * the pointer each frame. OnPointerUp checks the end point, then hides the trail, clears it and
 * moves it back to this object's origin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CQLineRender : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    Transform parent;
    public NodeController ActionAfterFinish;
    Vector3 startpos;
    Vector3 startlocapos;

    public float wucha = 1f;
    public Vector2 toPoint;

    bool isDragging;
    Camera cam;

    public string sortLayer;
    public int sortOrder;
    public TrailRenderer line;

    public GameObject targetisSelf;

    void Start()
    {
        line.gameObject.SetActive(false);
        startpos = transform.position;
        startlocapos = transform.localPosition;
        if (cam == null)
        {
            // The named scene camera is tried first; Camera.main is used only when that object has
            // no Camera component.
            cam = GameObject.Find("SceneCanvas/SceneCamera").GetComponent<Camera>();
            if (cam == null)
            {
                cam = Camera.main;
            }
        }
    }

    void Update()
    {
        if (isDragging)
        {
            Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);
            // Z stays at this object's starting depth, so the trail moves only in x and y.
            line.transform.position = new Vector3(pointer.x,pointer.y,startpos.z);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!targetisSelf.activeInHierarchy) return;
        isDragging = true;
        line.gameObject.SetActive(true);
        line.Clear();
        // Reparenting makes the trail's localPosition, compared with toPoint on release, relative
        // to this object.
        if (line.transform.parent != transform) line.transform.parent = transform;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDragging = false;
        // The positions are compared as Vector2, so z is ignored: an end at local (3,4) with
        // toPoint (0,0) is 5 away and counts only if wucha is above 5.
        if (Vector2.Distance(line.transform.localPosition, toPoint) < wucha && ActionAfterFinish!=null)
        {
            ActionAfterFinish.CheckCompletion();
        }
        line.gameObject.SetActive(false);
        line.Clear();
        line.transform.localPosition = Vector3.zero;
    }
}
