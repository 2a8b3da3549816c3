using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class Audio_Saturation : MonoBehaviour {
    public AudioClip pu_loop_saturation_1;
    public AudioClip pu_loop_saturation_2;
    public AudioClip pu_loop_saturation_3;
    public AudioClip pu_loop_saturation_4;
    private float pr_timer;

    /*
    Paramètres :
	chanson 1 : pour saturation entre 0 et 25%
	chanson 2 : pour saturation entre 25 et 50% 
	chanson 3 : pour saturation entre 50 et 75% 
	chanson 4 : pour saturation à partir de 75% 

	Comportement : 
	Démarrer chanson 1.
	Jouer chanson jusqu'à la fin et tester si une nouvelle chanson a été affecté.
	Sinon, relancer chanson de 21.333 secondes (en balancant la nouvelle chanson si besoin)
	*/

    public virtual void Start() {
        // Like Audio_Race, this music starts on its own when the object starts.
        StartCoroutine(this.Gestion_Son());
    }

    public virtual IEnumerator Gestion_Son() {
        //secu: ajout d'un delai pour éviter les bug de lancement des sons
        yield return new WaitForSeconds(0.5f);
        //lancement de la première chanson
        Play_Sound(0);
        // Checked only once a loop has ended, so the last loop finishes after the game ends.
        while(Main_Script.s_partie.Get_Etat_Partie()) {
            // The clip plays in real time, so its timer counts real time whatever the game speed.
            while(this.pr_timer > 0) {
                this.pr_timer -= Time.unscaledDeltaTime;
                yield return null;
            }
            // The choice is made only at a loop boundary, so a level change is heard up to one
            // loop later.
            int v_next_loop = Find_Next_Loop(Main_Script.s_partie.Get_Saturation(), Main_Script.s_partie.Get_Saturation_Next_Strate());
            Play_Sound(v_next_loop);
        }
    }

    public virtual int Find_Next_Loop(float p_saturation, float p_saturation_next_strate) {
        int v_indice_next_loop = 0;
        // Fill ratio toward the next layer, e.g. 30 of 120 gives 0.25 and so loop 1. A zero
        // divisor gives infinity or NaN; NaN fails every test and stays at loop 0.
        float v_ratio_saturation = p_saturation / p_saturation_next_strate;

        if(v_ratio_saturation < 0.25f) {
            v_indice_next_loop = 0;
        } else if(v_ratio_saturation >= 0.25f && v_ratio_saturation < 0.5f) {
            v_indice_next_loop = 1;
        } else if(v_ratio_saturation >= 0.5f && v_ratio_saturation < 0.75f) {
            v_indice_next_loop = 2;
        } else if(v_ratio_saturation >= 0.75f) {
            v_indice_next_loop = 3;
        }

        return v_indice_next_loop;
    }

    public virtual void Play_Sound(int p_indice_sound) {
        switch(p_indice_sound) {
        case 0:
            this.audio.clip = this.pu_loop_saturation_1;
            break;
        case 1:
            this.audio.clip = this.pu_loop_saturation_2;
            break;
        case 2:
            this.audio.clip = this.pu_loop_saturation_3;
            break;
        case 3:
            this.audio.clip = this.pu_loop_saturation_4;
            break;
        }

        this.audio.Play();
        //remise à zero du timer à la valeur du son
        this.pr_timer = 21.333f;
    }
}
