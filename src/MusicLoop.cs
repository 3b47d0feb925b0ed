/*
 * Plays StartSong once, then switches the AudioSource to MiddleSong and loops it. The wait uses
 * StartSong's length in scaled time, so a paused game delays the switch.
 */
using UnityEngine;
using System.Collections;

public class MusicLoop : MonoBehaviour {
public AudioClip StartSong;
public AudioClip MiddleSong;

private AudioSource ASource;

void Start()
{
           ASource = GetComponent<AudioSource>();
           StartCoroutine(PlayCustomLoop());
    }
   
   IEnumerator PlayCustomLoop()
   {
           ASource.clip = StartSong;
           ASource.Play();
   
           yield return new WaitForSeconds(StartSong.length);
   
           ASource.clip = MiddleSong;
           ASource.Play ();
   
           ASource.loop = true;
   }
}
