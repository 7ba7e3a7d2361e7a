/*
 * Swaps four right-side title images between english and chinese sprites once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanelImageSelect : MonoBehaviour
{
    public Image baoTitleRight;
    public Image moTitleRight;
    public Image zangTitleRight;
    public Image paoTitleRight;

    public Sprite baoTitleRight_english;
    public Sprite baoTitleRight_chinese;
    public Sprite moTitleRight_english;
    public Sprite moTitleRight_chinese;
    public Sprite zangTitleRight_english;
    public Sprite zangTitleRight_chinese;
    public Sprite paoTitleRight_english;
    public Sprite paoTitleRight_chinese;
    void Start()
    {
        // Only DF.language 1 selects english here, and any other value gets chinese. FubenPanel
        // and GameMangerText instead treat every non-zero value as english.
        if (DF.language == 1)
        {
            baoTitleRight.sprite = baoTitleRight_english;
            moTitleRight.sprite = moTitleRight_english;
            zangTitleRight.sprite = zangTitleRight_english;
            paoTitleRight.sprite = paoTitleRight_english;
        }
        else
        {
            baoTitleRight.sprite = baoTitleRight_chinese;
            moTitleRight.sprite = moTitleRight_chinese;
            zangTitleRight.sprite = zangTitleRight_chinese;
            paoTitleRight.sprite = paoTitleRight_chinese;
        }

        // Native size is applied after the swap so each Image fits its new sprite.
        baoTitleRight.SetNativeSize();
        moTitleRight.SetNativeSize();
        zangTitleRight.SetNativeSize();
        paoTitleRight.SetNativeSize();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
