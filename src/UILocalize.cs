using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the localized text of key on the Text beside it.
/// </summary>
public class UILocalize : MonoBehaviour
{
    public string key;
    [SerializeField] private Text text;

    private void Start()
    {
        OnLocalize();
    }

    public void OnLocalize()
    {
        if (text == null)
            text = GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(key))
            text.text = Localization.Get(key);
    }
}
