/*
 * Lets the user drag this object with the pointer, keeping its starting z, and snaps it back to
 * its starting local position on release. If the release point is within wucha of toPoint,
 * ActionAfterFinish's CheckCompletion runs before the snap-back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CQtuozhuangToPoint : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public NodeController ActionAfterFinish;
    Vector3 startpos;
    Vector3 startlocapos;

    public float wucha = 1f;
    public Vector2 toPoint;

    bool isDragging;
    Camera cam;

    void Start()
    {
        startpos = transform.position;
        startlocapos = transform.localPosition;
        if (cam == null)
        {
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
            transform.position = new Vector3(pointer.x,pointer.y,startpos.z);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDragging = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDragging = false;
        // localPosition is compared as a Vector2, so toPoint is in the parent's space and z is
        // ignored.
        if (Vector2.Distance(transform.localPosition, toPoint) < wucha && ActionAfterFinish!=null)
        {
            ActionAfterFinish.CheckCompletion();
        }
        // The object returns to its start whether or not the drop succeeded.
        transform.localPosition = startlocapos;
    }
}
