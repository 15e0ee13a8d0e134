/*
 * Fires Animator triggers by name on the two player animators and plays sound clips loaded from
 * Resources/Audio through one audio source.
 */
using UnityEngine;

public class PlayAnims : MonoBehaviour
{
    public Animator animatorP1;
    public Animator animatorP2;
    public AudioSource audioSource;

    public void PlayAnimP1(string triggerNameP1)
    {
        animatorP1.SetTrigger(triggerNameP1);
    }

    public void PlayAnimP2(string triggerNameP2)
    {
        animatorP2.SetTrigger(triggerNameP2);
    }

    private void PlaySound(string clipName)
    {
        // The cast with as yields null if no asset exists at that path or the asset is not an
        // AudioClip.
        AudioClip clip = Resources.Load("Audio/" + clipName) as AudioClip;
        audioSource.PlayOneShot(clip);
    }
}
