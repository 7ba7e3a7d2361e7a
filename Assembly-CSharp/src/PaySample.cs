/*
 * Fills one shop entry's labels in Start. index is 1-based: index 1 reads element 0 of DF.Pay_Shop
 * and of the price tables. DF.language 0 picks the Chinese prices and any other value the English
 * ones; the F2 format shows 6 as 6.00.
 */
using UnityEngine;
using UnityEngine.UI;



public class PaySample : MonoBehaviour {
    public int index;
    public Text TitleText;
    public Text UnitText;
    public Text NumText;
    public Button btn;
    float price;
    // Use this for initialization
    void Start () {
        UnitText.text = TextDataManger.Instance.LocalLanguageDesc(225) + " :  ";
        TitleText.text = DF.Pay_Shop[index - 1] + " " + TextDataManger.Instance.LocalLanguageDesc(491);

        if (DF.language == 0)
        {
            price = DF.Price_Shop_Chinese[index - 1];
        }
        else
        {
            price = DF.Price_Shop_English[index - 1];
        }
        NumText.text = price.ToString("F2");

        btn.onClick.AddListener(() =>
        {
        });

    }

}
