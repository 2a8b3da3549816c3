using System;

using UnityEngine;

/// <summary>
/// The game level's manager, on the GameObject _Manager: it holds the game in progress, fills the
/// strate, asks for its transition, and lets the avatar draw eggs and beings.
/// </summary>
[Serializable]
public class Main_Script : MonoBehaviour {
    public static Partie s_partie;
    public static bool s_pause;
    /// <summary>
    /// The speed kept while the game is paused, given back on resume.
    /// </summary>
    public static float s_vitesse;
    public int pu_nbr_race;
    public float pu_saturation_strate;
    /// <summary>
    /// Two blink textures and three explosion textures a race.
    /// </summary>
    public Texture[] pu_tab_texture_strate_blink;
    public Texture[] pu_tab_texture_strate_explosion;
    public StrateTransitionAnimator pu_strate;
    public GUITexture pu_texte_pause;
    public GameObject pu_avatar;
    /// <summary>
    /// Indexed by the number that each egg's or being's name holds.
    /// </summary>
    public GameObject[] pu_tab_oeufs;
    public GameObject[] pu_tab_etres;
    public float pu_vitesse_influence;

    public virtual void Start() {
        s_partie = new Partie(this.pu_nbr_race, this.pu_saturation_strate, this.pu_tab_texture_strate_blink, this.pu_tab_texture_strate_explosion);
        // s_pause outlives a level load, so a level restarted from the pause menu would begin paused.
        s_pause = false;
    }

    public virtual void Update() {
        // deltaTime follows the speed bar and is 0 in pause.
        s_partie.Ajout_Saturation(Time.deltaTime);
        if(s_partie.Get_Saturation() >= s_partie.Get_Saturation_Next_Strate() && this.pu_strate.Get_Etat_Transition() == 0) {
            this.pu_strate.Set_Etat_Transition(1);
        }
        if(this.pu_strate.Get_Etat_Transition() == 2) {
            s_partie.Passage_Strate_Suivante();
            this.pu_strate.Set_Etat_Transition(0);
        }
        T_Camera_RC.s_move_allowed = !s_pause;
        if(!s_pause) {
            this.pu_texte_pause.enabled = false;
        }
    }

    public virtual void Affichage_Pause() {
        this.pu_texte_pause.enabled = true;
    }

    public virtual void Calcul_Influence_Oeuf(int p_indice_oeuf) {
        Attirer_Vers_Avatar(this.pu_tab_oeufs[p_indice_oeuf]);
    }

    public virtual void Calcul_Influence_Etre(int p_indice_etre) {
        Attirer_Vers_Avatar(this.pu_tab_etres[p_indice_etre]);
    }

    private void Attirer_Vers_Avatar(GameObject p_objet) {
        p_objet.transform.position = Vector3.MoveTowards(p_objet.transform.position, this.pu_avatar.transform.position, this.pu_vitesse_influence * Time.deltaTime);
    }
}
