/*
 * Plays short UI and reward sound effects through the AudioSource that RequireComponent guarantees
 * on the same object. Awake stores the component in the static instance and fetches the source, so
 * the Play methods work only after Awake. Each Play method assigns its clip to source.clip and
 * then plays it with PlayOneShot.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourceObject : MonoBehaviour 
{
    static public AudioSourceObject instance;

    AudioSource source;

    public AudioClip purchaseSound;
    public AudioClip buttonForwardClickSound;
    public AudioClip buttonBackClickSound;
    public AudioClip rewardSound;
    public AudioClip notificationSound;

    /// <summary>
    /// This field is private and no code in this class changes it, so every volume assignment here
    /// sets the volume to 1.
    /// </summary>
    float soundVolume = 1f;

    public void Awake ()
    {
        instance = this;
        source = gameObject.GetComponent<AudioSource>();
        source.volume = soundVolume;
    }

    public void PlayPurchaseSound ()
    {
        source.clip = purchaseSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }

    public void PlayClickForwardSound()
    {
        source.clip = buttonForwardClickSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }

    public void PlayClickBackSound()
    {
        source.clip = buttonBackClickSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }

    public void PlayRewardSound ()
    {
        source.clip = rewardSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }

    public void PlayNotificationSound()
    {
        source.clip = notificationSound;
        source.PlayOneShot(source.clip);
        source.volume = soundVolume;
    }
}
