/*
 * Each speed-bar button checks every frame for a one-finger tap that ends inside its own GUI
 * texture. On a hit, its GameObject name picks one of five game speeds, and Time.timeScale is set
 * to 0.25, 0.5, 1, 2 or 3. All five buttons in the shared pu_tab_boutons_vitesse array are then
 * repainted so that only the chosen one shows an On texture. The texture set follows
 * Main_Manager.s_mm_choix_couleur. Each button instance runs this same script, so each one needs
 * all arrays filled with at least five entries in the same order.
 */
using UnityEngine;

[System.Serializable]
public class T_GUI_Barre_Vitesse : MonoBehaviour
{
    /// <summary>
    /// The On and Off arrays are indexed by button position 0 to 4, with one pair for each colour
    /// choice (bbg when the choice is 0, wbg otherwise).
    /// </summary>
    public Texture[] pu_texture_bouton_On_bbg;
    public Texture[] pu_texture_bouton_Off_bbg;
    public Texture[] pu_texture_bouton_On_wbg;
    public Texture[] pu_texture_bouton_Off_wbg;
    /// <summary>
    /// Index i must be the button named GUITexture_Barre_Vitesse_(i+1), because each branch marks
    /// index (level - 1) as On.
    /// </summary>
    public GUITexture[] pu_tab_boutons_vitesse;
    /// <summary>
    /// Speed level from 1 to 5, set next to each time scale. It starts at 3, the level whose branch
    /// sets timeScale to 1.0.
    /// </summary>
    int pr_vitesse_jeu = 3;
    Touch pr_touch;
    
    public virtual void Update()
    {
        // Only exactly one touch is handled, so multi-finger gestures never change the speed.
        if (Input.touchCount == 1) {
            pr_touch = Input.GetTouch(0);
            // The button acts when a single tap is lifted. The second lift of a double tap has
            // tapCount 2 and is ignored.
            if (pr_touch.phase == TouchPhase.Ended && pr_touch.tapCount == 1) {
                // Every button instance sees the same touch, so this rectangle test keeps only the
                // tapped button reacting.
                bool touch_inside = guiTexture.GetScreenRect().Contains(pr_touch.position);
                // A hidden or disabled button is ignored even when the tap falls inside its
                // rectangle.
                bool button_enabled = this.guiTexture.enabled;
                if (touch_inside && button_enabled) {
                    Gestion_Bouton_Vitesse();
                }
            }
        }
    }
    
    public virtual void Gestion_Bouton_Vitesse()
    {
        // The button's own GameObject name selects the branch, and a name that matches none of the
        // five changes nothing.
        string button_name = gameObject.name;
        if (button_name == "GUITexture_Barre_Vitesse_1") {
            pr_vitesse_jeu = 1;
            // Level 1 runs the game at a quarter of normal speed.
            Time.timeScale = 0.250f;
            // A colour choice of 0 selects the bbg textures, and any other value selects wbg.
            if (Main_Manager.s_mm_choix_couleur == 0) {
                // Each texture is taken from the array slot with the button's own index, so the On
                // and Off arrays must share the same order.
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_On_bbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_Off_bbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_Off_bbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_Off_bbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_Off_bbg[4];
            }
            else {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_On_wbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_Off_wbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_Off_wbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_Off_wbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_Off_wbg[4];
            }
        }
        else if (button_name == "GUITexture_Barre_Vitesse_2") {
            pr_vitesse_jeu = 2;
            Time.timeScale = 0.5f;
            if (Main_Manager.s_mm_choix_couleur == 0) {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_Off_bbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_On_bbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_Off_bbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_Off_bbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_Off_bbg[4];
            }
            else {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_Off_wbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_On_wbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_Off_wbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_Off_wbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_Off_wbg[4];
            }
        }
        else if (button_name == "GUITexture_Barre_Vitesse_3") {
            pr_vitesse_jeu = 3;
            // Level 3 is normal speed (1.0), the same level pr_vitesse_jeu starts with.
            Time.timeScale = 1.0f;
            if (Main_Manager.s_mm_choix_couleur == 0) {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_Off_bbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_Off_bbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_On_bbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_Off_bbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_Off_bbg[4];
            }
            else {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_Off_wbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_Off_wbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_On_wbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_Off_wbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_Off_wbg[4];
            }
        }
        else if (button_name == "GUITexture_Barre_Vitesse_4") {
            pr_vitesse_jeu = 4;
            // For example, a tap on GUITexture_Barre_Vitesse_4 sets level 4, doubles game speed
            // and marks index 3 as On.
            Time.timeScale = 2.0f;
            if (Main_Manager.s_mm_choix_couleur == 0) {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_Off_bbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_Off_bbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_Off_bbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_On_bbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_Off_bbg[4];
            }
            else {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_Off_wbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_Off_wbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_Off_wbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_On_wbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_Off_wbg[4];
            }
        }
        else if (button_name == "GUITexture_Barre_Vitesse_5") {
            pr_vitesse_jeu = 5;
            // Level 5 is the fastest setting, at three times normal speed.
            Time.timeScale = 3.0f;
            if (Main_Manager.s_mm_choix_couleur == 0) {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_Off_bbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_Off_bbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_Off_bbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_Off_bbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_On_bbg[4];
            }
            else {
                pu_tab_boutons_vitesse[0].texture = pu_texture_bouton_Off_wbg[0];
                pu_tab_boutons_vitesse[1].texture = pu_texture_bouton_Off_wbg[1];
                pu_tab_boutons_vitesse[2].texture = pu_texture_bouton_Off_wbg[2];
                pu_tab_boutons_vitesse[3].texture = pu_texture_bouton_Off_wbg[3];
                pu_tab_boutons_vitesse[4].texture = pu_texture_bouton_On_wbg[4];
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
