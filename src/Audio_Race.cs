using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class Audio_Race : MonoBehaviour {
    public AudioClip pu_loop_race_1;
    public AudioClip pu_loop_race_2;
    public AudioClip pu_loop_race_3;
    public AudioClip pu_loop_race_4;
    private float pr_timer;

    /*
    Parametres :
	chanson 1 : pour 1,2 ou 3 ennemis
	chanson 2 : pour 4 ou 5 ennemis 
	chanson 3 : pour 6 ou 7 ennemis 
	chanson 4 : pour 8 ennemis 

	Comportement : 
	Démarrer chanson 1.
	Jouer chanson jusqu'à la fin et tester si une nouvelle chanson a été affectér.
	Sinon, relancer chanson de 21.333 secondes (en balancant la nouvelle chanson si besoin)
	*/
    public virtual void Start() {
        StartCoroutine(this.Gestion_Son());
    }

    public virtual IEnumerator Gestion_Son() {
        //secu: ajout d'un delai pour éviter les bug de lancement des sons
        yield return new WaitForSeconds(0.5f);
        //lancement de la première chanson
        Play_Sound(0);
        // The game state is only checked between loops, so music stops at the end of the current
        // loop, not right when the game ends.
        while(Main_Script.s_partie.Get_Etat_Partie()) {
            // The clip plays in real time, so pr_timer counts real time whatever the game speed.
            while(this.pr_timer > 0) {
                this.pr_timer -= Time.unscaledDeltaTime;
                yield return null;
            }
            int v_next_loop = Find_Next_Loop(Main_Script.s_partie.Get_Nbr_Race_Alive());
            Play_Sound(v_next_loop);
        }
    }

    /// <summary>
    /// 1-3 races give loop 0, 4-5 loop 1, 6-7 loop 2, 8 loop 3; 0 or more than 8 falls back to loop
    /// 0.
    /// </summary>
    public virtual int Find_Next_Loop(int p_nbr_race_alive) {
        int v_indice_next_loop = 0;

        switch(p_nbr_race_alive) {
        case 1:
            v_indice_next_loop = 0;
            break;
        case 2:
            v_indice_next_loop = 0;
            break;
        case 3:
            v_indice_next_loop = 0;
            break;
        case 4:
            v_indice_next_loop = 1;
            break;
        case 5:
            v_indice_next_loop = 1;
            break;
        case 6:
            v_indice_next_loop = 2;
            break;
        case 7:
            v_indice_next_loop = 2;
            break;
        case 8:
            v_indice_next_loop = 3;
            break;
        }

        return v_indice_next_loop;
    }

    public virtual void Play_Sound(int p_indice_sound) {
        switch(p_indice_sound) {
        case 0:
            this.audio.clip = this.pu_loop_race_1;
            break;
        case 1:
            this.audio.clip = this.pu_loop_race_2;
            break;
        case 2:
            this.audio.clip = this.pu_loop_race_3;
            break;
        case 3:
            this.audio.clip = this.pu_loop_race_4;
            break;
        }

        this.audio.Play();
        //remise à zero du timer à la valeur du son
        this.pr_timer = 21.333f;
    }
}
