/*
 * Swaps a repulse or attract clip into the attached AudioSource by index and plays it.
 */
using System;

using UnityEngine;

[Serializable]
public class Audio_Clic_Avatar : MonoBehaviour {
    public AudioClip pu_fx_repulse;
    public AudioClip pu_fx_attract;

    public virtual void Play_Sound(int p_indice_sound) {
        switch(p_indice_sound) {
        case 0:
            this.audio.clip = this.pu_fx_repulse;
            break;
        case 1:
            this.audio.clip = this.pu_fx_attract;
            break;
        }
        // Any other index keeps the previous clip and replays it.
        this.audio.Play();
    }
}
