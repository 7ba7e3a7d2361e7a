using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class APTipPanel : MonoBehaviour
{
    public Button closeBtn;
    public Text tip;

    // Start is called before the first frame update
    void Start()
    {
        // Close shuts every UI, not only this panel.
        closeBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.CloseUIAll();

        });
        tip .text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(899);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
