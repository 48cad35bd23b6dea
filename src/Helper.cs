using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using SkyForce;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Helper
{
    public static readonly int lazeShoot = Animator.StringToHash("lazeShoot");
    public static readonly int destroyLazeBoss = Animator.StringToHash("destroyLazeBoss");
    public static readonly int gunRotate = Animator.StringToHash("gunRotate");
    public static readonly int gun = Animator.StringToHash("gun");
    public static readonly int shaking = Animator.StringToHash("shaking");

    private static WarConfig warConfig;

    /// <summary>
    /// Loaded once from the war_config asset (data/war_config.json).
    /// </summary>
    public static WarConfig WarConfig
    {
        get
        {
            if (warConfig == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("war_config");
                warConfig = asset != null ? JsonConvert.DeserializeObject<WarConfig>(asset.text) : new WarConfig();
            }
            return warConfig;
        }
        set { warConfig = value; }
    }

    /// <summary>
    /// True when the position is on screen, inside GameManager's four side markers.
    /// </summary>
    public static bool isCheckEnemyTarget(Vector3 pos)
    {
        GameManager gameManager = Singleton<GameManager>.Instance;
        return pos.x > gameManager.tranSideLeft.position.x && pos.x < gameManager.tranSideRight.position.x
            && pos.y < gameManager.tranSideTop.position.y && pos.y > gameManager.tranSideBottom.position.y;
    }

    private class ActionRunner : MonoBehaviour
    {
    }

    private static ActionRunner actionRunner;

    /// <summary>
    /// Runs the action once delay seconds of game time have passed, on a coroutine of a runner
    /// object kept across scenes, so it runs even when the caller is inactive.
    /// </summary>
    public static void StartActionNotUseCorutines(Action action, float delay)
    {
        if (actionRunner == null)
        {
            actionRunner = new GameObject("HelperActionRunner").AddComponent<ActionRunner>();
            UnityEngine.Object.DontDestroyOnLoad(actionRunner.gameObject);
        }
        actionRunner.StartCoroutine(RunAction(action, delay));
    }

    private static IEnumerator RunAction(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    /// <summary>
    /// Zero-based zone of the selected level, whatever the stars: with MaxLevelZone 20, levels
    /// 1-20 are zone 0 and level 21 is zone 1.
    /// </summary>
    public static int currentZoneIgnoreStar()
    {
        int level = Singleton<GameManager>.Instance.profileUser.GetCurrentLevelSelect();
        int levelsPerZone = Singleton<GameManager>.Instance.dataPlayer.MaxLevelZone;
        if (levelsPerZone <= 0 || level <= 0)
        {
            return 0;
        }
        return (level - 1) / levelsPerZone;
    }

    /// <summary>
    /// Power-ups cost the base price times the zone number, as boss-mode rewards scale: zone 0
    /// pays the base price, zone 2 three times it.
    /// </summary>
    public static int GetPricePowup(int price)
    {
        return price * (currentZoneIgnoreStar() + 1);
    }

    public static void AddListenerWithSound(Button button, UnityAction action)
    {
        button.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayFxSound("button-click 1");
            action();
        });
    }

    /// <summary>
    /// True when the stored time is empty or unreadable, or falls on a day before today.
    /// </summary>
    public static bool CheckNewDay(string time)
    {
        DateTime last;
        if (string.IsNullOrEmpty(time) || !DateTime.TryParse(time, out last))
        {
            return true;
        }
        return last.Date < DateTime.Now.Date;
    }

    /// <summary>
    /// Clears the three frag-ship receive counts of every level; the keys are
    /// PlayerDataManager's "ReceiveFragShip_{level}_{index}".
    /// </summary>
    public static void ResetReceiveFragShip()
    {
        int maxLevel = Singleton<GameManager>.Instance.dataPlayer.MaxLevelMap;
        for (int level = 1; level <= maxLevel; level++)
        {
            for (int index = 0; index < 3; index++)
            {
                PlayerPrefs.SetInt("ReceiveFragShip_" + level + "_" + index, 0);
            }
        }
    }

    /// <summary>
    /// Flies up to ten icons of the item from one point to another, 0.05 s apart, each in 0.5 s,
    /// then removes them.
    /// </summary>
    public static IEnumerator RunAniMoveItem(TypeMoveItem type, Vector3 from, Vector3 to, int amount)
    {
        const float duration = 0.5f;
        const float stagger = 0.05f;
        int count = Mathf.Clamp(amount, 1, 10);
        List<GameObject> icons = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject icon = new GameObject("MoveItem_" + type);
            icon.AddComponent<Image>();
            icon.transform.position = from;
            icons.Add(icon);
        }

        float time = 0f;
        float total = duration + stagger * (count - 1);
        while (time < total)
        {
            yield return null;
            time += Time.deltaTime;
            for (int i = 0; i < count; i++)
            {
                float t = Mathf.Clamp01((time - stagger * i) / duration);
                icons[i].transform.position = Vector3.Lerp(from, to, t);
            }
        }

        for (int i = 0; i < count; i++)
        {
            UnityEngine.Object.Destroy(icons[i]);
        }
    }

    public static string FormatTime(int minutes, int seconds)
    {
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public static string FromDictionaryToJson(Dictionary<string, string> dict)
    {
        return JsonConvert.SerializeObject(dict);
    }
}
