/*
 * Loads every AudioClip under the Resources folder "Soundtrack" and plays one chosen at random.
 * Start silences it right after play begins. After one second, debutVolume raises the volume by
 * 0.005 every 0.1 seconds until it reaches 0.2. That takes 40 steps, about four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundtrackScript : MonoBehaviour
{
    Object[] levelSound;
    AudioSource audioSource;
    private float volume;
    private bool debut = true;


    // Use this for initialization
    void Start()
    {
        levelSound = Resources.LoadAll("Soundtrack", typeof(AudioClip));
        audioSource = GetComponent<AudioSource>();
        if (audioSource)
        {
            // playRandomMusic sets the volume to 0.2, so it must run before the volume is set to 0
            // on the next lines, or the fade-in is skipped.
            playRandomMusic();
            volume = 0.2f;
            audioSource.volume = 0;
            StartCoroutine(waitSecond());
        }
    }

    private void playRandomMusic()
    {
        audioSource.volume = 0.2f;
        // The integer Random.Range excludes its upper bound, so any clip index from 0 to Length −
        // 1 can be picked.
        audioSource.clip = levelSound[Random.Range(0, levelSound.Length)] as AudioClip;
        audioSource.Play();
    }

    IEnumerator waitSecond()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(debutVolume());
    }

    IEnumerator debutVolume()
    {
        while (debut)
        {
            if (audioSource.volume < volume)
            {
                audioSource.volume += .005f;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    void update()
    {
        if (audioSource.volume >= volume && debut)
        {
            debut = false;
        }
    }
}
