/*
 * Sets six labels to localized text once in Start, looking each up by a fixed id in
 * TextDataManger.Instance, which must exist before this Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvpText : MonoBehaviour {
    public Text harm;
    public Text rangeDamage;
    public Text vampire;
    public Text itself;
    public Text title;
    public Text tip;
    // Use this for initialization
    void Start () {
        harm.text = TextDataManger.Instance.LocalLanguageDesc(192);
        rangeDamage.text = TextDataManger.Instance.LocalLanguageDesc(193);
        vampire.text = TextDataManger.Instance.LocalLanguageDesc(194);
        itself.text = TextDataManger.Instance.LocalLanguageDesc(195);
        // The title stacks two localized entries, joined with a newline.
        title.text = TextDataManger.Instance.LocalLanguageDesc(196) + "\n" + TextDataManger.Instance.LocalLanguageDesc(197);
        tip.text = TextDataManger.Instance.LocalLanguageDesc(200);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
