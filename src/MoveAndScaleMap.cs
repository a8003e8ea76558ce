/*
 * Drags the object tagged CountryMapManager with the pointer, scaled by the static value shared by
 * all instances.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveAndScaleMap : MonoBehaviour, IDragHandler, IBeginDragHandler
{
    public Transform target;
    private Vector3 offset;
    private Vector3 oldPosition;
    public static float value = 1f;

    public void OnDrag(PointerEventData eventData)
    {
        // With value 1 this is the pointer movement since the last drag event: begin at (100,100)
        // with the map at (0,0), drag to (110,100), and the map moves to (10,0).
        Vector3 vector = Input.mousePosition + offset - oldPosition;
        target.position += vector * value;
        oldPosition = target.position;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        target = GameObject.FindGameObjectWithTag("CountryMapManager").transform;
        offset = target.position - Input.mousePosition;
        oldPosition = target.position;
    }
}
