/*
 * Empty MonoBehaviour: Start and Update have no body, so attaching it adds nothing.
 */
using UnityEngine;

public class ScrTowerEyCC : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

}
