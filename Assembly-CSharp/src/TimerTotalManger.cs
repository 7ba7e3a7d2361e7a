using UnityEngine;

/// <summary>Counts the time online (DF.totalTime, DF.onLineTime, in seconds) once toggle is set after login.</summary>
public class TimerTotalManger : MonoBehaviour
{
    public static TimerTotalManger Instance;

    public bool toggle;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (toggle)
        {
            DF.totalTime += Time.unscaledDeltaTime;
            DF.onLineTime = (float)DF.totalTime;
        }
    }
}
