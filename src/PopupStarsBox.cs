/*
 * A popup for a star-progress diamond reward. Init sets the claim or disabled state, the progress
 * text and the diamond amount. Show pushes a close action onto the game manager's stack and arms
 * one claim. Claim raises the saved progress, grants the diamonds, animates them toward the
 * top-bar icon and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupStarsBox : UIPopup
{
	public Button btnClaimOn;
	public GameObject gClaimOff;
	public Button btnClose;
	public Text txtQuantity;
	public Text txtDiamond;

	private bool isClaimed;
	private IntProfile diamond;

	private void Start()
	{
		btnClose.onClick.AddListener(Close);
		btnClaimOn.onClick.AddListener(Claim);
	}

	public void Init(bool isClaim, string strProgress, int diamond)
	{
		btnClaimOn.gameObject.SetActive(isClaim);
		gClaimOff.SetActive(!isClaim);
		txtQuantity.text = strProgress;
		txtDiamond.text = "x" + diamond;
		
		// The IntProfile is created on the first Init and reused after that; later calls only
		// update its Value.
		if (this.diamond == null)
		{
			this.diamond = new IntProfile(diamond);
		}
		else
		{
			this.diamond.Value = diamond;
		}
	}

	public override void Show(bool _isShown, bool isShowAnimation = false)
	{
		base.Show(_isShown, isShowAnimation);

		if (_isShown)
		{
			// Re-armed on each showing, so repeated clicks grant the reward at most once per
			// showing.
			isClaimed = true;
			Singleton<GameManager>.Instance.m_objectCloseStack.Push(() => {
				Close();
			});
		}
	}

	private void Claim()
	{
		if (isClaimed)
		{
			isClaimed = false;
			// Progress goes up by exactly one per claim. For example, a stored 3 is saved as 4.
			int progress = Singleton<PlayerDataManager>.Instance.GetProgressStarReward();
			Singleton<PlayerDataManager>.Instance.SaveProgressStarReward(progress + 1);
			Singleton<UIMainMenuController>.Instance.mapLoader.SetProgressRewardStar();
			// diamond is only set by Init, so Init must run before a claim.
			Singleton<GameManager>.Instance.profileUser.AddDiamond(diamond.Value, Analytics.STARSBOX, true);
			StartCoroutine(Helper.RunAniMoveItem(SkyForce.TypeMoveItem.Diamond, txtDiamond.transform.position, Singleton<UIMainMenuController>.Instance.uiTopMainMenu.PosIconDiamond(), 0));
			Close();
		}
	}

	private void Close()
	{
		Singleton<SoundManager>.Instance.PlayFxSound("button-click 1");
		// Pops the entry that Show pushed before the popup is hidden.
		Singleton<GameManager>.Instance.PopStack();
		Show(false, false);
	}
}
