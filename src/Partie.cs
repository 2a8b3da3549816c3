using System;

using UnityEngine;

/// <summary>
/// The state of the game in progress: the enemy races alive, the saturation of the current strate
/// and the race whose strate comes next.
/// </summary>
[Serializable]
public class Partie {
    private bool pr_etat_partie;
    private int pr_nbr_race_alive;
    private float pr_saturation;
    private float pr_saturation_next_strate;
    private Texture[] pr_tab_texture_strate_blink;
    private Texture[] pr_tab_texture_strate_explosion;
    private int pr_next_race;
    private int pr_vitesse_jeu;

    /// <summary>
    /// A new game is running, its saturation at 0, its next race 0 and its speed level 3. The blink
    /// textures hold two a race, the explosion textures three a race.
    /// </summary>
    public Partie(int p_nbr_race_alive, float p_saturation_next_strate, Texture[] p_tab_texture_strate_blink, Texture[] p_tab_texture_strate_explosion) {
        this.pr_etat_partie = true;
        this.pr_nbr_race_alive = p_nbr_race_alive;
        this.pr_saturation = 0f;
        this.pr_saturation_next_strate = p_saturation_next_strate;
        this.pr_tab_texture_strate_blink = p_tab_texture_strate_blink;
        this.pr_tab_texture_strate_explosion = p_tab_texture_strate_explosion;
        this.pr_next_race = 0;
        this.pr_vitesse_jeu = 3;
    }

    public virtual bool Get_Etat_Partie() {
        return this.pr_etat_partie;
    }

    public virtual int Get_Nbr_Race_Alive() {
        return this.pr_nbr_race_alive;
    }

    public virtual float Get_Saturation() {
        return this.pr_saturation;
    }

    public virtual float Get_Saturation_Next_Strate() {
        return this.pr_saturation_next_strate;
    }

    public virtual Texture[] Get_Tab_Texture_Strate_Blink() {
        return this.pr_tab_texture_strate_blink;
    }

    public virtual Texture[] Get_Tab_Texture_Strate_Explosion() {
        return this.pr_tab_texture_strate_explosion;
    }

    public virtual int Get_Next_Race() {
        return this.pr_next_race;
    }

    public virtual void Set_Vitesse_Jeu(int p_vitesse_jeu) {
        this.pr_vitesse_jeu = p_vitesse_jeu;
    }

    public virtual void Ajout_Saturation(float p_saturation) {
        this.pr_saturation += p_saturation;
    }

    /// <summary>
    /// The strate is passed: its saturation starts over and the next race is the following one,
    /// back to 0 after the last race alive.
    /// </summary>
    public virtual void Passage_Strate_Suivante() {
        this.pr_saturation = 0f;
        this.pr_next_race = (this.pr_next_race + 1) % this.pr_nbr_race_alive;
    }
}
