/*
 * Shows an online-player count that moves toward a target in steps instead of jumping. SetOnLine
 * stores the target in serverNum, and Update starts ChangeOnLine whenever the target differs from
 * the shown clientNum. isProcess stops a second run from starting mid-animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;
using System.Collections;
using System.Collections.Generic;
using ZendaNix;

public class OnLineUI : MonoBehaviour {

    public Text onLineText;

    /// <summary>
    /// 所有玩家
    /// </summary>
    public int clientNum;
    public int serverNum;
    public bool isProcess;

    public void Start () {

        if (onLineText == null) {
            Debug.LogError ("onLineText component can not be null.");
            return;
        }

        // Only a non-positive DF.totalNetPlayerNum is replaced by Utils.Range(1, 66) and copied
        // into both counters. Otherwise the counters keep their current values.
        if (DF.totalNetPlayerNum <= 0) {
            DF.totalNetPlayerNum = Utils.Range (1, 66);
            clientNum = DF.totalNetPlayerNum;
            serverNum = DF.totalNetPlayerNum;
        }
        UpdateText (DF.totalNetPlayerNum);
    }


    void Update () {

        if (serverNum == clientNum || isProcess)
            return;

        StartCoroutine (ChangeOnLine ());
    }

    public void SetOnLine (int onLineClientsCount) {
        serverNum = onLineClientsCount;
    }

    IEnumerator ChangeOnLine () {

        if (serverNum == clientNum)
            yield break;
        isProcess = true;
        // Each of six passes moves by the remaining gap divided by 6, using integer division, then
        // waits a random 0–1 second. Going from 10 to 40 shows 15, 19, 22, 25, 27, 29, and then
        // the final UpdateText shows 40.
        for (int i = 0; i < 6; i++) {
            int step = (serverNum - clientNum) / 6;
            if (serverNum > clientNum)
                clientNum += Math.Abs (step);
            else
                clientNum -= Math.Abs (step);
            UpdateText (clientNum);
            float randomF = Utils.GetRandomFloatValue (0, 1);
            yield return new WaitForSeconds (randomF);
        }
        UpdateText (serverNum);
        StopCoroutine (ChangeOnLine ());
        clientNum = serverNum;
        isProcess = false;
    }

    public void UpdateText (int onlineCount) {

        // Counts below 1 are displayed as 1.
        if (onlineCount <= 0)
            onlineCount = 1;

        onLineText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc (165) + "=" + onlineCount;
    }

}
