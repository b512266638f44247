/*
 * Keeps one persistent audio object that plays background music from an indexed list of titled
 * clips and one-shot interface sounds. The static methods forward to the current instance and do
 * nothing when there is none, so callers in any scene need no reference to it. Volumes are stored
 * in PlayerPrefs, applied on startup and applied again whenever they change.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    [System.Serializable]
    public struct MusicClip {
        public string title;
        public AudioClip clip;
    }


    private static AudioManager instance;

    public AudioSource musicSource, UISource;
    public MusicClip[] Clips;

    private int current;

    // Use this for initialization
    void Awake() {
        // A newer manager replaces an older one: the previous object is destroyed, so the instance
        // that awoke most recently wins.
        if (instance != null)
            Destroy(instance.gameObject);

        instance = this;

        DontDestroyOnLoad(this);

        // Both sources ignore the listener's volume and pause. Zeroing AudioListener.volume while
        // loading therefore mutes other sounds but not these two.
        musicSource.ignoreListenerVolume = UISource.ignoreListenerVolume = true;
        musicSource.ignoreListenerPause = UISource.ignoreListenerPause = true;

        musicSource.volume = GetMusicVolume();
        UISource.volume = AudioListener.volume = GetSoundVolume();
    }

    private void InstancePlayUI(AudioClip clip) {
        UISource.PlayOneShot(clip);
    }

    private void InstancePlay(int clipID) {
        if (musicSource.isPlaying) {
            musicSource.Stop();
        }

        musicSource.clip = Clips[clipID].clip;
        current = clipID;
        musicSource.Play();
    }

    public static void PlayUI(AudioClip clip) {
        if (instance)
            instance.InstancePlayUI(clip);
    }

    public static void PlayMusic(int clipID) {
        if (instance)
            instance.InstancePlay(clipID);
    }

    public static void PlayMusicRandom() {
        if (instance)
            instance.InstancePlay(Random.Range(1, instance.Clips.Length));
    }

    public static void NextClip() {
        if (instance)
            instance.InstancePlay((instance.current + 1) % instance.Clips.Length);
    }

    public static void PreviousClip() {
        if (instance)
            instance.InstancePlay((instance.current + instance.Clips.Length - 1) % instance.Clips.Length);
    }

    public static string GetTitle() {
        if (instance)
            return instance.Clips[instance.current].title;
        else
            return "NO MUSIC";
    }

    public static void SetMusicVolume(float val) {
        PlayerPrefs.SetFloat("MusicVolume", val);
        if (instance)
            instance.musicSource.volume = val;
    }

    public static void SetSoundVolume(float val) {
        PlayerPrefs.SetFloat("SoundVolume", val);
        if (instance)
            instance.UISource.volume = AudioListener.volume = val;
    }

    public static float GetMusicVolume() {
        return PlayerPrefs.GetFloat("MusicVolume", 1f);
    }

    public static float GetSoundVolume() {
        return PlayerPrefs.GetFloat("SoundVolume", 1f);
    }


}
