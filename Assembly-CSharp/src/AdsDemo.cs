/*
 * Holds inspector references for an ads button and its time and count labels. The click listener
 * and Update are both empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsDemo : MonoBehaviour
{
    public Button btn;
    public Transform timeNode;
    public Text timeText;

    public Transform adsNum;
    public Text adsNumText;

    public bool ready;
    public AdsDiamondPanel adp;

     void Start()
    {
        btn.onClick.AddListener(()=>{
        });
    }
    
    void Update()
    {
    }
}
