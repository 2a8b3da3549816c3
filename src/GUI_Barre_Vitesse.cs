/*
 * Each instance is one button of a five-button speed bar. A single tap released inside its visible
 * GUITexture, while the game is not paused, makes it pick a speed step from its own GameObject
 * name. It then stores the level (1 to 5) in Main_Script.s_partie and sets Time.timeScale (0.25,
 * 0.5, 1, 2 or 3). Finally it repaints all five buttons so that only the chosen one shows its On
 * texture, taking the texture set from Main_Manager.s_mm_choix_couleur.
 */
using System;
using System.Linq;

using UnityEngine;

[Serializable]
public class GUI_Barre_Vitesse : MonoBehaviour {
    /// <summary>
    /// On and Off textures are indexed by button position 0 to 4, matching pu_tab_boutons_vitesse;
    /// the bbg arrays are used when s_mm_choix_couleur is 0, the wbg arrays otherwise.
    /// </summary>
    public Texture[] pu_texture_bouton_On_bbg;
    public Texture[] pu_texture_bouton_Off_bbg;
    public Texture[] pu_texture_bouton_On_wbg;
    public Texture[] pu_texture_bouton_Off_wbg;
    /// <summary>
    /// Every instance repaints all entries, so each button's copy needs the same five buttons in
    /// the same order, and every array needs at least five entries or the indexing throws.
    /// </summary>
    public GUITexture[] pu_tab_boutons_vitesse;
    private Touch pr_touch;

    // Update is called once per frame
    public virtual void Update() {
        // Only an exact single touch counts; with two fingers down no button reacts.
        if(Input.touchCount == 1) {
            this.pr_touch = Input.GetTouch(0);
            // Acts on release, and only when tapCount is 1, so the second release of a double tap
            // is ignored.
            if(this.pr_touch.phase == TouchPhase.Ended && this.pr_touch.tapCount == 1) {
                // Hit test is in screen pixels; a disabled GUITexture ignores taps even inside its
                // rectangle.
                if(this.guiTexture.GetScreenRect().Contains(this.pr_touch.position) && this.guiTexture.enabled) {
                    Gestion_Bouton_Vitesse();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing while paused. GUI_Menu_Pause saves Time.timeScale into s_vitesse when pausing
    /// and restores it on resume, so the speed chosen here survives a pause.
    /// </summary>
    public virtual void Gestion_Bouton_Vitesse() {
        //l'action du bouton ne peut avoir lieu que en étant pas en pause !
        if(!(Main_Script.s_pause)) {
            // The button's role comes only from its scene object name; a name matching no case
            // leaves the speed, the timeScale and the textures unchanged.
            string v_name = this.gameObject.name;
            switch(v_name) {
            case "GUITexture_Barre_Vitesse_1":
                Main_Script.s_partie.Set_Vitesse_Jeu(1);
                // The level and timeScale are set together to stay in step; at 0.25 a 2 second
                // deltaTime timer lasts 8 real seconds, while the music loops, counted with
                // unscaledDeltaTime, keep their pace.
                Time.timeScale = 0.25f;
                //bouton noir
                if(Main_Manager.s_mm_choix_couleur == 0) {
                    // Only index 0 gets On; the other four are reset to Off so the previously
                    // chosen button is cleared.
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_On_bbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_Off_bbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_Off_bbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_Off_bbg[3];
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_Off_bbg[4];
                }
                //bouton blanc
                else {
                    // Same pattern as above with the second texture set.
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_On_wbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_Off_wbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_Off_wbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_Off_wbg[3];
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_Off_wbg[4];
                }
                break;
            case "GUITexture_Barre_Vitesse_2":
                Main_Script.s_partie.Set_Vitesse_Jeu(2);
                // Level 2 runs at half speed.
                Time.timeScale = 0.5f;
                //bouton noir
                if(Main_Manager.s_mm_choix_couleur == 0) {
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_Off_bbg[0];
                    // Only index 1 gets On.
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_On_bbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_Off_bbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_Off_bbg[3];
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_Off_bbg[4];
                }
                //bouton blanc
                else {
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_Off_wbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_On_wbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_Off_wbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_Off_wbg[3];
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_Off_wbg[4];
                }
                break;
            case "GUITexture_Barre_Vitesse_3":
                Main_Script.s_partie.Set_Vitesse_Jeu(3);
                // Level 3 is normal speed, the same value the restart and main menu buttons
                // restore.
                Time.timeScale = 1f;
                //bouton noir
                if(Main_Manager.s_mm_choix_couleur == 0) {
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_Off_bbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_Off_bbg[1];
                    // Only index 2 gets On.
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_On_bbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_Off_bbg[3];
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_Off_bbg[4];
                }
                //bouton blanc
                else {
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_Off_wbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_Off_wbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_On_wbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_Off_wbg[3];
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_Off_wbg[4];
                }
                break;
            case "GUITexture_Barre_Vitesse_4":
                Main_Script.s_partie.Set_Vitesse_Jeu(4);
                // Level 4 doubles the speed: a 2 second scaled timer ends after 1 real second.
                Time.timeScale = 2f;
                //bouton noir
                if(Main_Manager.s_mm_choix_couleur == 0) {
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_Off_bbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_Off_bbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_Off_bbg[2];
                    // Only index 3 gets On.
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_On_bbg[3];
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_Off_bbg[4];
                }
                //bouton blanc
                else {
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_Off_wbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_Off_wbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_Off_wbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_On_wbg[3];
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_Off_wbg[4];
                }
                break;
            case "GUITexture_Barre_Vitesse_5":
                Main_Script.s_partie.Set_Vitesse_Jeu(5);
                // Level 5 triples the speed: a 2 second scaled timer ends after about 0.67 real
                // seconds.
                Time.timeScale = 3f;
                //bouton noir
                if(Main_Manager.s_mm_choix_couleur == 0) {
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_Off_bbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_Off_bbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_Off_bbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_Off_bbg[3];
                    // Only the last button, index 4, gets On.
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_On_bbg[4];
                }
                //bouton blanc
                else {
                    this.pu_tab_boutons_vitesse[0].texture = this.pu_texture_bouton_Off_wbg[0];
                    this.pu_tab_boutons_vitesse[1].texture = this.pu_texture_bouton_Off_wbg[1];
                    this.pu_tab_boutons_vitesse[2].texture = this.pu_texture_bouton_Off_wbg[2];
                    this.pu_tab_boutons_vitesse[3].texture = this.pu_texture_bouton_Off_wbg[3];
                    // The white set mirrors the black one, so both branches must be changed
                    // together when buttons are added or reordered.
                    this.pu_tab_boutons_vitesse[4].texture = this.pu_texture_bouton_On_wbg[4];
                }
                break;
            }
        }
    }
}
