/*
 * Shows and sells one in-game booster on the boss-mode screen: shield, missile, pow or HP, as set
 * by typeBoosterIngame. Setup reads the player's owned count and the coin price for that type,
 * then refreshes the price labels, the count labels and the buy button. Clicking buy checks coins,
 * spends them, adds one booster and calls Setup again. Setup must have run once before the first
 * click, because it is what sets the price.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyForce;

public class ElementBoosterModeBoss : MonoBehaviour
{
    [SerializeField] public Text txtPriceOn;
    [SerializeField] public Text txtPriceOff;
    /// <summary>
    /// The price wrapped in IntProfile. Only Setup's switch sets it, and both price labels and the
    /// buy check read it.
    /// </summary>
    private IntProfile priceBooster;
    private int count;
    /// <summary>
    /// Once the owned count reaches this value, the buy button is hidden.
    /// </summary>
    private int maxCount = 3;
    [SerializeField] private Text txtCount;
    [SerializeField] private Text txtCountCurrent;
    [SerializeField] private Button btnBuy;
    [SerializeField] private GameObject objBtnDisable;
    [SerializeField] private TypeBooster typeBoosterIngame;

    void Start()
    {
        btnBuy.onClick.AddListener(OnClickBtnBuy);
    }

    public void Setup()
    {
        switch (typeBoosterIngame)
        {
            case TypeBooster.Shield:
                priceBooster = new IntProfile(Helper.GetPricePowup(Singleton<GameManager>.Instance.dataPlayer.priceShield));
                SetupShield();
                break;
            case TypeBooster.Missle:
                SetupMissile();
                priceBooster = new IntProfile(Helper.GetPricePowup(Singleton<GameManager>.Instance.dataPlayer.priceBomb));
                break;
            case TypeBooster.Pow:
                priceBooster = new IntProfile(Helper.GetPricePowup(Singleton<GameManager>.Instance.dataPlayer.pricePow));
                SetupPow();
                break;
            case TypeBooster.Hp:
                priceBooster = new IntProfile(Helper.GetPricePowup(Singleton<GameManager>.Instance.dataPlayer.priceHp));
                SetupHP();
                break;
            default:
                break;
        }
        txtPriceOn.text = priceBooster.Value.ToString();
        txtPriceOff.text = priceBooster.Value.ToString();
        txtCountCurrent.text = string.Format("x{0}", count);
        // The fraction is capped for display: owning 5 shows "3/3" here while txtCountCurrent
        // still shows "x5".
        txtCount.text = count > maxCount ? maxCount + "/" + maxCount : count + "/" + maxCount;
        // Buying is allowed only below the cap: a count of 2 keeps the button, while a count of 3
        // shows the disabled overlay instead.
        bool isActive = count >= maxCount ? false : true;
        objBtnDisable.SetActive(!isActive);
        btnBuy.gameObject.SetActive(isActive);
    }

    private void SetupShield()
    {
        count = Singleton<GameManager>.Instance.profileUser.GetShield();
    }

    private void SetupMissile()
    {
        count = Singleton<GameManager>.Instance.profileUser.GetBomb();
    }

    private void SetupPow()
    {
        count = Singleton<GameManager>.Instance.profileUser.getNumberPow();
    }

    private void SetupHP()
    {
        count = Singleton<GameManager>.Instance.profileUser.getNumberBoosterHP();
    }

    private void OnClickBtnBuy()
    {
        Singleton<SoundManager>.Instance.PlayFxSound("button-click 1");

        // Coins are checked before anything changes. The price is then removed by adding its
        // negative, with an analytics tag naming the booster.
        if (Singleton<GameManager>.Instance.profileUser.GetCoin() >= priceBooster.Value)
        {
            switch (typeBoosterIngame)
            {
                case TypeBooster.Shield:
                    Singleton<GameManager>.Instance.profileUser.AddCoin(-priceBooster.Value, Analytics.SHIELD);
                    Singleton<GameManager>.Instance.profileUser.AddShield(1);
                    break;
                case TypeBooster.Missle:
                    Singleton<GameManager>.Instance.profileUser.AddCoin(-priceBooster.Value, Analytics.BOMB);
                    Singleton<GameManager>.Instance.profileUser.AddBomb(1);
                    break;
                case TypeBooster.Pow:
                    Singleton<GameManager>.Instance.profileUser.AddCoin(-priceBooster.Value, Analytics.POW);
                    Singleton<GameManager>.Instance.profileUser.AddPow(1);
                    break;
                case TypeBooster.Hp:
                    Singleton<GameManager>.Instance.profileUser.AddCoin(-priceBooster.Value, Analytics.BOOSTER_HP);
                    Singleton<GameManager>.Instance.profileUser.AddBoosterHp(1);
                    break;
                default:
                    break;
            }
            // Re-running Setup rereads the new count, so the label goes up and the button hides
            // once the cap is reached.
            Setup();
        }
        else
        {
            // Without enough coins nothing is spent, and the not-enough-coin panel opens.
            Singleton<UIMainMenuController>.Instance.ShowNotEnoughResourcesPanel(true, TypeNotEnough.Coin);
        }
    }
}
