/*
 * Opens the main panel at start and forwards back and click-sound actions to shared handlers.
 */
using UnityEngine;

public class MenuRoot : MonoBehaviour
{
    public static MenuRoot instance;

    public GenericPanel MainPanel;
    public AudioClip DefaultClip;

    void Awake()
    {
        // Set in Awake so other scripts can reach it from their own Start.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        MainPanel.Open();
    }

    public void Back()
    {
        GenericPanel.CurrentPanel.Back();
    }
    public void PlayClick()
    {
        AudioManager.PlayUI(DefaultClip);
    }

}
