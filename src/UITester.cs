/*
 * Turns touches into messages sent to 3D objects with colliders under the finger, ignoring touches
 * that start over UI. Each finger's touched object and start position are kept in _touchObjs from
 * the Began phase until the Ended phase. Moved and Ended therefore only act on fingers that began
 * on an object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// 模仿UITestor.js里面的处理，来侦听3D物体的Touch事件
/// </summary>
public class UITester : MonoBehaviour
{
    /// <summary>
    /// 无UI交互
    /// </summary>
    public const int UI_TYPE_NONE = 0;

    /// <summary>
    /// 3D
    /// </summary>
    public const int UI_TYPE_3D = 1;

    /// <summary>
    /// UI界面
    /// </summary>
    public const int UI_TYPE_UI = 2;

    private Dictionary<int, TouchObj> _touchObjs = new Dictionary<int, TouchObj>();
    int mouseID = -1;


    /// <summary>
    /// 碰撞物体中间类
    /// </summary>
    class TouchObj
    {
        public int type;
        public Vector3 position;
        public GameObject go;
    }


    void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch t = Input.touches[i];
                if (t.phase == TouchPhase.Began)
                {
                    // A touch that begins over a UI element is never tracked, so its later phases
                    // are ignored too.
                    if (EventSystem.current.IsPointerOverGameObject(t.fingerId))
                    {
                        continue;
                    }

                    GameObject go = RayCast(t.position);
                    if (go)
                    {
                        _touchObjs[t.fingerId] = new TouchObj() { go = go, position = t.position };
                        go.SendMessage("OnTouchEnter", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (t.phase == TouchPhase.Moved)
                {
                    // The object test is false for a destroyed object, so messages stop if the
                    // object was removed during the touch.
                    if (_touchObjs.ContainsKey(t.fingerId) && _touchObjs[t.fingerId].go)
                    {
                        _touchObjs[t.fingerId].go.SendMessage("OnTouchMoved", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (t.phase == TouchPhase.Ended)
                {
                    if (_touchObjs.ContainsKey(t.fingerId))
                    {
                        if (_touchObjs[t.fingerId].go)
                        {
                            GameObject ray_go = RayCast(t.position);
                            float dis = Vector3.Distance(_touchObjs[t.fingerId].position, t.position);
                            // A click needs the finger to end on the same object within 26 pixels
                            // of where it started. A touch from (100,100) to (110,120) moves about
                            // 22.4 and counts. OnTouchExit is sent either way.
                            if (dis < 26.0f && ray_go == _touchObjs[t.fingerId].go)
                            {
                                _touchObjs[t.fingerId].go.SendMessage("OnTouchClick", SendMessageOptions.DontRequireReceiver);
                            }
                            _touchObjs[t.fingerId].go.SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
                        }
                        _touchObjs.Remove(t.fingerId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Casts from the main camera through the screen point and returns the hit collider's object,
    /// or null when nothing is hit.
    /// </summary>
    private GameObject RayCast(Vector3 position)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(position);
        if (Physics.Raycast(ray, out hit))
        {
            return hit.collider.gameObject;
        }

        return null;
    }
}
