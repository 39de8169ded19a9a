using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    [SerializeField]
    AudioSource bugSmash;
    [SerializeField]
    AudioSource click;
    [SerializeField]
    AudioSource ThemeSong;

    public Button sound;
    public Sprite sound_on;
    public Sprite sound_off;

    // Start is called before the first frame update
    void Start()
    {
        // The icon shows on when "sound" was never stored.
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            sound.image.sprite = sound_on;
        }
        else
        {
            sound.image.sprite = sound_off;
        }
    }

    bool AudioEnabled()
    {
        // A missing "sound" key reads 1, as in Start, so sounds play until they are turned off.
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            return false;
        }
        return true;
    }

    public void SmashSound()
    {
        if (AudioEnabled())
        {
            bugSmash.Play();
        }
    }

    public void Click()
    {
        if (AudioEnabled())
        {
            click.Play();
        }
    }

    public void Sound() // Music turn On/Off
    {
        // A missing key also reads 1 here, so the first toggle turns sound off.
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            sound.image.sprite = sound_on;
            PlayerPrefs.SetInt("sound", 1);
            // Click runs after SetInt, so it is heard only when sound is being turned on.
            Click();
        }
        else
        {
            sound.image.sprite = sound_off;
            PlayerPrefs.SetInt("sound", 0);
            Click();
        }
    }
}
