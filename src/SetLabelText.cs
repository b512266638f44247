/*
 * Sets the attached Text to the translation of stringID on each enable, using the component cached
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLabelText : MonoBehaviour
{
    public string stringID;
    Text label;

    void Awake()
    {
        label = GetComponent<Text>();
    }

    private void OnEnable() {
        label.text = LanguagePack.GetTranslatedString(stringID);
    }
}
