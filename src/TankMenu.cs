using UnityEngine;

public class TankMenu : MonoBehaviour
{
    public RectTransform butt;


    private bool isRotate = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RotateButt()
    {
        if(isRotate)
        {
            butt.localRotation = Quaternion.Euler(0, 0, 180);
            isRotate = false;
        }
        else
        {
            butt.localRotation = Quaternion.identity;
            isRotate = true;
        }
    }

}
