/*
 * Pause, resume and main-menu buttons share this script and are told apart by GameObject name.
 * Pause stores the current time scale in Main_Script.s_vitesse, freezes time, sets s_pause and
 * asks the Main_Script on "_Manager" to show the pause display. Resume restores the stored scale
 * and clears s_pause. Main menu resets the scale to 1 and loads level 1. Taps are detected the
 * same way as on the speed bar.
 */
using UnityEngine;

[System.Serializable]
public class T_GUI_Menu_Pause : MonoBehaviour
{
    public Texture g_texture_bouton_On_bbg;
    public Texture g_texture_bouton_Off_bbg;
    public Texture g_texture_bouton_On_wbg;
    public Texture g_texture_bouton_Off_wbg;
    Touch pr_touch;
    
    public virtual void Update()
    {
        if (Input.touchCount == 1) {
            pr_touch = Input.GetTouch(0);
            if (pr_touch.phase == TouchPhase.Ended && pr_touch.tapCount == 1) {
                bool touch_inside = guiTexture.GetScreenRect().Contains(pr_touch.position);
                bool button_enabled = this.guiTexture.enabled;
                if (touch_inside && button_enabled) {
                    Gestion_Bouton_Pause();
                }
            }
        }
    }
    
    public virtual void Start()
    {
        // The Off texture matching the colour choice is set at start, with 0 selecting bbg.
        if (Main_Manager.s_mm_choix_couleur == 0) {
            this.guiTexture.texture = g_texture_bouton_Off_bbg;
        }
        else {
            this.guiTexture.texture = g_texture_bouton_Off_wbg;
        }
    }
    
    public virtual void Gestion_Bouton_Pause()
    {
        string button_name = gameObject.name;
        if (button_name == "Button_Pause") {
            // The scale must be saved before it is zeroed. Otherwise s_vitesse would hold 0 and
            // resuming would leave the game frozen.
            Main_Script.s_vitesse = Time.timeScale;
            Time.timeScale = 0;
            Main_Script.s_pause = true;
            ((Main_Script)(GameObject.Find("_Manager").GetComponent(typeof(Main_Script)))).Affichage_Pause();
        }
        else if (button_name == "Button_Resume") {
            Time.timeScale = Main_Script.s_vitesse;
            Main_Script.s_pause = false;
        }
        else if (button_name == "Button_Main_Menu") {
            // Time.timeScale is global, so without this reset the loaded level would keep the
            // paused or chosen speed.
            Time.timeScale = 1.0f;
            Application.LoadLevel(1);
        }
    }
    
    public virtual void Main()
    {
    }
}
