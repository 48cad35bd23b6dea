/*
 * Drives the in-game mission panel with two elements. Init picks icons and layout from the level's
 * position in its zone, then ShowMission is fed progress to update text and swap to the completed
 * background. At zone position 0 element 1 is a timer; at other positions it counts kills, and
 * element 2 tracks base-station repairs. Endless mode shows nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SkyForce;

public class UIMissionIngame : MonoBehaviour {
	public List<Sprite> listIcon;
	public Sprite bgProgress;
	public Sprite bgComplete;
	public ElementUIMissionIngame elementUIMissionIngame1;
	public ElementUIMissionIngame elementUIMissionIngame2;
	public int levelZone;
	private float tmpTime;
	public Vector2 E1Pvp1vs1 = new Vector2(0,232);
	public Vector2 E2Pvp1vs1 = new Vector2(0,152);
	public void Init() {
		int curLevel = Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect();
		// The level's index within its zone: with MaxLevelZone 5, level 12 gives 2.
		levelZone = curLevel % Singleton<GameManager>.Instance.dataPlayer.MaxLevelZone;
		elementUIMissionIngame1.imgBG.sprite = bgProgress;
		elementUIMissionIngame2.imgBG.sprite = bgProgress;

		// Both elements start hidden, and ShowMission reveals each one the first time it has
		// progress to show.
		elementUIMissionIngame1.gameObject.SetActive(false);
		elementUIMissionIngame2.gameObject.SetActive(false);

		if(levelZone == 0) {
			elementUIMissionIngame1.imgIcon.sprite = listIcon[2];
		} 
		else if (levelZone == 4) {
			elementUIMissionIngame1.imgIcon.sprite = listIcon[0];
		} else {
			elementUIMissionIngame1.imgIcon.sprite = listIcon[0];
			elementUIMissionIngame2.imgIcon.sprite = listIcon[1];
		}

		if (Singleton<GameManager>.Instance.profileUser.IsPlayingPvp1vs1OrWar()) {
			elementUIMissionIngame1.GetComponent<RectTransform>().anchoredPosition = E1Pvp1vs1;
			elementUIMissionIngame2.GetComponent<RectTransform>().anchoredPosition = E2Pvp1vs1;
		}
	}

	public void ShowMission(TypeUIMission typeUIMission, int quantity) {
		if(Singleton<GameManager>.Instance.profileUser.GetCurrentGameModeSelect() == GameMode.Endless) {
			return;
		}
		switch (typeUIMission) {
			case TypeUIMission.Kill_All_Enemy:
				if(levelZone == 0) {
					return;
				}
				// Counts above the total are ignored and leave the last text in place.
				if(quantity > Singleton<GameController>.Instance.data.GetTotalEnemyMission()) {
					return;
				}
				// Reaching the total swaps the background without activating the element, so a
				// first call at the total leaves it hidden.
				if (quantity == Singleton<GameController>.Instance.data.GetTotalEnemyMission()) {
					elementUIMissionIngame1.imgBG.sprite = bgComplete;
				}
				else if (elementUIMissionIngame1.gameObject.activeSelf == false) {
					elementUIMissionIngame1.gameObject.SetActive(true);
				}
				elementUIMissionIngame1.txtContend.text = quantity + "/" + Singleton<GameController>.Instance.data.GetTotalEnemyMission();
				break;
			case TypeUIMission.Complete_Level_In_1_minute:
				if(levelZone != 0) {
					return;
				}
				// Refreshes the timer text about once per second of accumulated frame time, and
				// quantity is read as whole seconds.
				tmpTime += Time.deltaTime;
				if(tmpTime < 1) {
					return;
				}
				tmpTime = 0;
				if(elementUIMissionIngame1.gameObject.activeSelf == false) {
					elementUIMissionIngame1.gameObject.SetActive(true);
				}
				int minutes = 0; 
				int seconds = 0; 
				seconds = quantity % 60;
				// Quantity 75 gives seconds 15 and minutes 1.
				minutes = (quantity - seconds) / 60;
				elementUIMissionIngame1.txtContend.text = Helper.FormatTime(minutes, seconds);
				break;
			case TypeUIMission.Repair_All_BaseStation:
				if (elementUIMissionIngame2.gameObject.activeSelf == false) {
					elementUIMissionIngame2.gameObject.SetActive(true);
				}
				// The background turns complete when the repaired count equals TotalStation, and
				// the text shows the count against that total.
				if(quantity == Singleton<GameController>.Instance.data.TotalStation) {
					elementUIMissionIngame2.imgBG.sprite = bgComplete;
				}
				elementUIMissionIngame2.txtContend.text = quantity + "/" + Singleton<GameController>.Instance.data.TotalStation;
				break;
		}
	}
}
