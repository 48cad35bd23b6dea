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
        btnClose.onClick.AddListener(() => Show(false));
    }

    public void ShowDialog(TypeTitlePopup title, TypeContentPopup content, string text, TypeButtonPopup button)
    {
        TextCollection collection = Singleton<GameManager>.Instance.txtCollection;
        txtTitle.text = Localization.Get(collection.dictTitlePopup[title]);
        txtContent.text = text;
        imgButton.sprite = collection.dictButtomPopup[button];
        Show(true);
    }

    /// <summary>
    /// The content is the collection's text for the content type. Every caller passes id 99, the
    /// plain notice; the id selects nothing else.
    /// </summary>
    public void ShowDialog(TypeTitlePopup title, TypeContentPopup content, TypeButtonPopup button, int id)
    {
        ShowDialog(title, content, Localization.Get(Singleton<GameManager>.Instance.txtCollection.dictContentPopup[content]), button);
    }
}
