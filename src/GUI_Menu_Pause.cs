using System;
using System.Linq;

using UnityEngine;

[Serializable]
public class GUI_Menu_Pause : MonoBehaviour {
    public Texture g_texture_bouton_On_bbg;
    public Texture g_texture_bouton_Off_bbg;
    public Texture g_texture_bouton_On_wbg;
    public Texture g_texture_bouton_Off_wbg;
    private Touch pr_touch;

    // Update is called once per frame
    public virtual void Update() {
        // Same single-tap release test as the speed bar.
        if(Input.touchCount == 1) {
            this.pr_touch = Input.GetTouch(0);
            if(this.pr_touch.phase == TouchPhase.Ended && this.pr_touch.tapCount == 1) {
                if(this.guiTexture.GetScreenRect().Contains(this.pr_touch.position) && this.guiTexture.enabled) {
                    Gestion_Bouton_Pause();
                }
            }
        }
    }

    public virtual void Start() {
        // Only the Off texture is set at start, in the colour picked for the background.
        if(Main_Manager.s_mm_choix_couleur == 0)
            this.guiTexture.texture = this.g_texture_bouton_Off_bbg;
        else
            this.guiTexture.texture = this.g_texture_bouton_Off_wbg;
    }

    public virtual void Gestion_Bouton_Pause() {
        string v_name = this.gameObject.name;

        switch(v_name) {
        case "Button_Pause":
            // Setting timeScale to 0 freezes every timer driven by deltaTime until something
            // restores it; the speed is kept for the resume.
            Main_Script.s_vitesse = Time.timeScale;
            Time.timeScale = 0f;
            Main_Script.s_pause = true;
            //Affichage du texte Pause
            ((Main_Script)GameObject.Find("_Manager").GetComponent(typeof(Main_Script))).Affichage_Pause();
            break;
        case "Button_Resume":
            // Resume clears the flag and gives back the speed kept at pause time.
            Time.timeScale = Main_Script.s_vitesse;
            Main_Script.s_pause = false;
            break;
        case "Button_Restart":
            // timeScale outlives the level load, so it is reset first or the reloaded level would
            // start frozen.
            Time.timeScale = 1f;
            Application.LoadLevel(Application.loadedLevel);
            break;
        case "Button_Main_Menu":
            Time.timeScale = 1f;
            // Build index 1 is the main-menu scene.
            Application.LoadLevel(1);
            break;
        }
    }
}
