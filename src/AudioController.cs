/*
 * Plays the assigned letter clip once at this object's position. Later calls to PlayerLetterAudio
 * do nothing, because the flag stays set.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    private AudioSource m_AudioSource;

    public AudioClip m_LetterAudio;

    private bool m_HadLetterAudioPlay = false;

    public void PlayerLetterAudio()
    {
        if (m_HadLetterAudioPlay == false)
        {
            AudioSource.PlayClipAtPoint(m_LetterAudio, this.transform.position);
            m_HadLetterAudioPlay = true;
        }
    }
}
