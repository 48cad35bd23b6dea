using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message popup with a title and a message. With isLocalize the two arguments are
/// localization keys (LocalizePvp) and are shown through Localization.Get.
/// </summary>
public class Popup : SingletonUICanvas<Popup>
{
    public Text txtTitle;
    public Text txtMessage;
    public Button btnClose;

    private void Start()
    {
        btnClose.onClick.AddListener(() => Show(false));
    }

    public void Show(string title, string message, bool isLocalize)
    {
        txtTitle.text = isLocalize ? Localization.Get(title) : title;
        txtMessage.text = isLocalize ? Localization.Get(message) : message;
        Show(true);
    }
}
