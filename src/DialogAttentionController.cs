using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The attention dialog of the main menu. Titles and contents are localization keys from
/// GameManager.txtCollection; the button takes its sprite from the same collection. The texts of
/// the last dialog stay readable in txtTitle / txtContent.
/// </summary>
public class DialogAttentionController : SingletonUICanvas<DialogAttentionController>
{
    public Text txtTitle;
    public Text txtContent;
    public Image imgButton;
    public Button btnClose;

    private void Start()
    {
        if (btnClose != null)
        {
            btnClose.onClick.AddListener(() => Show(false));
        }
    }

    public void ShowDialog(TypeTitlePopup title, TypeContentPopup content, string text, TypeButtonPopup button)
    {
        if (txtTitle == null)
        {
            txtTitle = new GameObject("Title").AddComponent<Text>();
            txtTitle.transform.SetParent(transform, false);
        }
        if (txtContent == null)
        {
            txtContent = new GameObject("Content").AddComponent<Text>();
            txtContent.transform.SetParent(transform, false);
        }
        TextCollection collection = Singleton<GameManager>.Instance.txtCollection;
        string titleKey;
        if (collection == null || collection.dictTitlePopup == null || !collection.dictTitlePopup.TryGetValue(title, out titleKey))
        {
            titleKey = title.ToString();
        }
        txtTitle.text = Localization.Get(titleKey);
        txtContent.text = text;
        Sprite sprite;
        if (imgButton != null && collection != null && collection.dictButtomPopup != null && collection.dictButtomPopup.TryGetValue(button, out sprite))
        {
            imgButton.sprite = sprite;
        }
        Show(true);
    }

    /// <summary>
    /// The content is the collection's text for the content type. Every caller passes id 99, the
    /// plain notice; the id selects nothing else.
    /// </summary>
    public void ShowDialog(TypeTitlePopup title, TypeContentPopup content, TypeButtonPopup button, int id)
    {
        TextCollection collection = Singleton<GameManager>.Instance.txtCollection;
        string contentKey;
        if (collection == null || collection.dictContentPopup == null || !collection.dictContentPopup.TryGetValue(content, out contentKey))
        {
            contentKey = content.ToString();
        }
        ShowDialog(title, content, Localization.Get(contentKey), button);
    }
}
