/*
 * Drives the audio sources: sets the three song volumes, plays feedback sounds, and raises a
 * player's solo track to full volume before a coroutine mutes it one second later.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
    public AudioSource popSong;
    public AudioSource glamSong;
    public AudioSource grisSong;

    public AudioSource goodSound;
    public AudioSource greatSound;
    public AudioSource awesomeSound;

    public AudioSource ultiPop;
    public AudioSource ultiGlam;

    
    public void setSongVolumes(float popVolume, float glamVolume, float grisVolume) {
        popSong.volume = popVolume;
        glamSong.volume = glamVolume;
        // The third song is scaled down, so an input of 1.5 gives a volume of 1.
        grisSong.volume = grisVolume / 1.5f;
    }
    
    public void playGoodSound() {
        goodSound.Play();
    }

    public void playGreatSound() {
        greatSound.Play();
    }

    public void playAwesomeSound() {
        awesomeSound.Play();
    }

    public void playSolo(PlayerType type) {
        if (type == PlayerType.PlayerPop) {
            ultiPop.volume = 1;
            StartCoroutine(waitAndStopUlti(type));
        }
        if (type == PlayerType.PlayerGlam) {
            ultiGlam.volume = 1;
            StartCoroutine(waitAndStopUlti(type));
        }
    }

    IEnumerator waitAndStopUlti(PlayerType type) {
        yield return new WaitForSeconds(1);
        if (type == PlayerType.PlayerPop) {
            ultiPop.volume = 0;
        }
        else {
            ultiGlam.volume = 0;
        }
    }
    

}
