using UnityEngine;
public class Xiajierxiedde:MonoBehaviour
{
    public Transform target;
    Vector3 scale;
    Vector3 pos;
    private void Awake()
    {
        // Hidden on Awake and shown 0.1 s after each enable, so the first positioned frame is not
        // drawn at the old place.
        GetComponent<SpriteRenderer>().enabled = false;
    }
    private void OnEnable()
    {
        Invoke("Show",0.1f);
    }
    private void Start()
    {
        scale = transform.localScale;
        pos = transform.localPosition;
    }

    private void Update()
    {
        scale.x = target.localScale.x;
        // x is set from the scale just copied from target, so it tracks the target's width in the
        // same frame, e.g. scale 2 gives x = 3.12.
        pos.x = 1.56f * scale.x;
        transform.localScale = scale;
        transform.localPosition = pos;
    }

    private void Show()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
