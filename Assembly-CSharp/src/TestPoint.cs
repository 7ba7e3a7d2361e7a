using UnityEngine;
using UnityEngine.EventSystems;

public class TestPoint : MonoBehaviour
{
    int num;
    public int index;
    bool PointDown;
    bool PointEnter;
    int nextSendTickCount = System.Environment.TickCount;
    const int timeSpanMs = 1000;
    private void Update()
    {
        // Throttles the body to one pass per timeSpanMs (1000 ms), measured with
        // Environment.TickCount.
        if (System.Environment.TickCount <= nextSendTickCount){
            return;
        }
        nextSendTickCount = System.Environment.TickCount + timeSpanMs;

        // Press counting runs even with no touches; the touch checks below only gate hover
        // counting.
        if (PointDown)
        {
             num++;
            Debug.Log("  Index :  " + index + " num : " + num);
        }

        if (Input.touchCount <= 0)
        {
            return;
        }

        // Hover counts only while exactly one finger is down.
        if (Input.touchCount == 1 && PointEnter)
        {
            num++;
            Debug.Log("  Index :  " + index + "  num : " + num);
        }
    }

    
    public void Test1(bool tog)
    {
        PointDown = tog;
    }

    public void Test2(bool tog)
    {
        PointEnter = tog;
    }
}
