/*
 * Plays a blink-then-explosion texture animation on this object's material when another script
 * sets the transition state to 1, then sets the state to 2 to report the end. Start resets the
 * state to 0 and starts a coroutine that waits 0.5 s. The coroutine then checks the state every
 * frame while the game is running. Frames come from s_partie's blink and explosion arrays, chosen
 * by the next race.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class StrateTransitionAnimator : MonoBehaviour {
    private int pr_etat_transition;

    public virtual int Get_Etat_Transition() {
        return this.pr_etat_transition;
    }

    public virtual void Set_Etat_Transition(int p_etat_transition) {
        this.pr_etat_transition = p_etat_transition;
    }

    public virtual void Start() {
        this.pr_etat_transition = 0;
        StartCoroutine(this.Gestion_Strate());
    }

    public virtual IEnumerator Gestion_Strate() {
        //secu
        yield return new WaitForSeconds(0.5f);
        while(Main_Script.s_partie.Get_Etat_Partie()) {
            // The animation sets the state to 2 before returning, so each request of 1 plays it
            // once.
            while(this.pr_etat_transition == 1)
                yield return this.StartCoroutine(Animation_Transition_Strate());
            yield return null;
        }
    }

    public virtual IEnumerator Animation_Transition_Strate() {
        bool v_is_anim_en_cours = true;
        float v_timer_anim;
        int v_stade_anim;

        while(v_is_anim_en_cours) {
            v_timer_anim = 2f;
            //un stade d'anim toute les 0.33 secondes
            v_stade_anim = 0;
            while(v_timer_anim > 0) {
                // Uses scaled time, so the speed bar changes its length and a pause freezes it.
                v_timer_anim -= Time.deltaTime;

                // A stage starts every 0.33 s from 2 s: stage 0 at once, stage 1 below 1.67 s.
                // Even stages show texture next_race*2+1 and odd ones next_race*2, so each race
                // owns two blink textures.
                if(v_timer_anim < 2f - v_stade_anim * 0.33f) {
                    //si on est sur un stade d'anim pair
                    if(v_stade_anim % 2 == 0) {
                        this.renderer.material.SetTexture("_MainTex", Main_Script.s_partie.Get_Tab_Texture_Strate_Blink()[Main_Script.s_partie.Get_Next_Race() * 2 + 1]);
                    }
                    //sinon
                    else {
                        this.renderer.material.SetTexture("_MainTex", Main_Script.s_partie.Get_Tab_Texture_Strate_Blink()[Main_Script.s_partie.Get_Next_Race() * 2]);
                    }
                    v_stade_anim++;
                }
                yield return null;
            }

            //cycle de blink terminé
            v_timer_anim = 1f;
            //un stade d'anim toute les 0.33 secondes I.E +1 pour ceux d'avant
            v_stade_anim = 0;
            while(v_timer_anim > 0) {
                v_timer_anim -= Time.deltaTime;

                // Each race has three explosion frames, next_race*3 plus 0 to 2, shown at about 1,
                // 0.67 and 0.34 s left; the stage limit keeps the index within them.
                if(v_timer_anim < 1f - v_stade_anim * 0.33f && v_stade_anim < 3) {
                    this.renderer.material.SetTexture("_MainTex", Main_Script.s_partie.Get_Tab_Texture_Strate_Explosion()[Main_Script.s_partie.Get_Next_Race() * 3 + v_stade_anim]);
                    v_stade_anim++;
                }
                yield return null;
            }
            //si on sort de cette boucle
            v_is_anim_en_cours = false;
        }

        //rappel du script/manager pour démarrer la transition des arènes
        this.pr_etat_transition = 2;
    }
}
