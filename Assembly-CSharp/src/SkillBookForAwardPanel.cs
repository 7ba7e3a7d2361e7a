using UnityEngine;
using UnityEngine.UI;

/// <summary>One item card of the award panel: icon, name and count.</summary>
public class SkillBookForAwardPanel : MonoBehaviour
{
    public Image icon;
    public Text nameText;
    public Text countText;
    public Toggle select;

    public void UpdateSkillInfo(IteamInfo info)
    {
        icon.sprite = ResManger.instance.LoadSprite(GameData.GetIteamIcon(info.id));
        nameText.text = GameData.GetIteamName(info.id);
        countText.text = "x" + info.count;
    }
}
