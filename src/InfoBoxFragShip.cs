/*
 * Shows the icon of a fragment gift on a map level. Clicking its button asks the main menu
 * controller to open the fragment info popup for the stored gift type and level.
 */
using SkyForce;
using UnityEngine;
using UnityEngine.UI;

public class InfoBoxFragShip : MonoBehaviour
{
    [SerializeField] private Button btnOpenInfo;
    [SerializeField] private Image imgIcon;
    private int lvl;
    private int type;

    // Start is called before the first frame update
    void Start()
    {
        btnOpenInfo.onClick.AddListener(OnClickBtnOpenInfo);
    }

    public void SetInfo(TypeGift _type, int _lvl)
    {
        type = (int)_type;
        lvl = _lvl;
        // The sprite list is indexed by the gift type's integer value, the same value kept in type
        // for the popup.
        imgIcon.sprite = Singleton<GameManager>.Instance.objectPooler.listSpriteGift[(int)_type];
    }
    
    void OnClickBtnOpenInfo()
    {
        Singleton<UIMainMenuController>.Instance.ShowPopupInfoFragShip(true, type, lvl);
    }
}
