/*
 * Counts held time in whole seconds for the object at index and logs each step. Update ticks once
 * per second and increments heldSeconds while the Test1 flag is set, and again when exactly one
 * touch is active with the Test2 flag set, so both can add in one tick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TestPoint : MonoBehaviour
{
    int heldSeconds;
    public int index;
    bool PointDown;
    bool PointEnter;
    int nextSendTickCount = System.Environment.TickCount;
    const int timeSpanMs = 1000;
    private void Update()
    {
        if (System.Environment.TickCount <= nextSendTickCount){
            return;
        }
        nextSendTickCount = System.Environment.TickCount + timeSpanMs;

        if (PointDown)
        {
             heldSeconds++;
            Debug.Log("  Index :  " + index + " num : " + heldSeconds);
        }

        if (Input.touchCount <= 0)
        {
            return;
        }

        if (Input.touchCount == 1 && PointEnter)
        {
            heldSeconds++;
            Debug.Log("  Index :  " + index + "  num : " + heldSeconds);
        }
    }

    
    public void Test1(bool down)
    {
        PointDown = down;
    }

    public void Test2(bool entered)
    {
        PointEnter = entered;
    }
}
