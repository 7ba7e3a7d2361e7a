/*
 * Empty MonoBehaviour: Start and Update have no body, so attaching it adds nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrTrCC : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
