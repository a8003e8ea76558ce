/*
 * Loads this camera's saved position record by id from the database at start and saves it again
 * when destroyed.
 */
using UnityEngine;

public class CameraPosition : MonoBehaviour
{
    public int id = 1;
    public Camera cam;

    private void Start()
    {
        dscore.DatabaseMgr.LoadCameraPosition(this);
    }

    private void OnDestroy()
    {
        dscore.DatabaseMgr.SaveCameraPosition(this);
    }
}
