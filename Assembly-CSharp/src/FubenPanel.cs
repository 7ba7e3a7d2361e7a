/*
 * Builds the entry list when the panel starts. It sets the title sprite by language, wires the
 * quit button and empties IconNode. It then orders the four entries with unlocked ones first and
 * instantiates one prefab per entry, letting each FuBenIconInfo fill itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FubenPanel : MonoBehaviour
{

    public Button quiteBtn;
    public Image titleText;

    public Sprite chineseFB;
    public Sprite englishFB;

    public Transform IconNode;
    public GameObject cjg;
    public GameObject muo;
    public GameObject xhq;
   public GameObject luMaster;

    void Awake()
    {
    }

    void Start()
    {
        if (DF.language == 0)
        {
            titleText.sprite = chineseFB;
        }
        else
        {
            titleText.sprite = englishFB;
        }
        // Resizes the Image to whichever sprite was chosen.
        titleText.SetNativeSize();
        quiteBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.CloseUIAll();
        });

        //创建显示UI    按权重清空权重

        for (int i = 0; i < IconNode.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed during this
            // loop and every existing child is removed.
            Destroy(IconNode.GetChild(i).gameObject);
        }

        // Each pass of the loop below moves one entry into resultList and marks its slot none.
        // With four passes and four slots, every entry is added exactly once.
        FubenIcon[] slots = { FubenIcon.心魔之路 , FubenIcon.藏经阁 , FubenIcon.绿圈  ,FubenIcon.鹿大师};
        List<FubenIcon> resultList = new List<FubenIcon>();
        foreach (var item in slots)
        {
            // Unlocked entries are taken first in slot order, then locked ones in slot order. For
            // example, VipLv 2 and DataBoNum 12 give 心魔之路, 绿圈, 藏经阁, 鹿大师.
            if (DF.VipLv >= 2 && slots[0] != FubenIcon.none)
            {
                resultList.Add(slots[0]);
                slots[0] = FubenIcon.none;
            }
            else if (DF.VipLv >= 3 && slots[1] != FubenIcon.none)
            {
                resultList.Add(slots[1]);
                slots[1]=FubenIcon.none;
            }
            else if (DF.playerData.DataBoNum >= 10 && slots[2] != FubenIcon.none)
            {
                resultList.Add(slots[2]);
                slots[2] = FubenIcon.none;
            }
            else if (DF.playerData.DataBoNum >= 15 && slots[3] != FubenIcon.none)
            {
                resultList.Add(slots[3]);
                slots[3] = FubenIcon.none;
            }
            else
            {
                for (int i = 0; i < slots.Length; i++)
                {
                    if (slots[i] != FubenIcon.none)
                    {
                        resultList.Add(slots[i]);
                        slots[i] = FubenIcon.none;
                        break;
                    }
                }
            }
        }

        // The order of resultList becomes the sibling order under IconNode.
        foreach (var item in resultList)
        {
            switch (item)
            {
                case FubenIcon.心魔之路:
                    AddFubenIcon(muo);
                    break;
                case FubenIcon.藏经阁:
                    AddFubenIcon(cjg);
                    break;
                case FubenIcon.绿圈:
                    AddFubenIcon(xhq);
                    break;
                case FubenIcon.鹿大师:
                    AddFubenIcon(luMaster);
                    break;
            }
        }
    }

    void AddFubenIcon(GameObject prefab)
    {
        // Parented at creation; scale and rotation are then forced to identity regardless of the
        // prefab's values.
        GameObject go = GameObject.Instantiate(prefab, IconNode);
        go.transform.SetParent(IconNode);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localRotation = Quaternion.identity;
        // UpdateInfo runs immediately, before the new object's own Start.
        go.transform.GetComponent<FuBenIconInfo>().UpdateInfo();
    }
}
