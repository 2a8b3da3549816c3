/*
 * Builds the game level in code: a manager object holding Main_Script, two music objects, a
 * five-button speed bar, a four-button pause menu with its text, the strate, the ground, the
 * avatar cursor, a top-down camera, and the eggs and beings. Each object is a new GameObject that
 * the private helpers below give components. Main_Script's fields receive references to objects
 * built after it, so the scripts reach one another through those fields. Program's level loader
 * calls Construire on each load of any level but the menu.
 */
using System.Linq;

using UnityEngine;

/// <summary>
/// The game level as its scene file would build it: its objects, their components and the values
/// the editor gives them. Every texture and clip is a blank placeholder that bears its name.
/// </summary>
public static class Niveau_Jeu {
    /// <summary>The main menu, which this code does not hold: loaded, it is an empty level.</summary>
    public const int NIVEAU_MENU = 1;
    /// <summary>
    /// The level Program starts on; any level number other than NIVEAU_MENU builds this same scene.
    /// </summary>
    public const int NIVEAU_JEU = 2;
    /// <summary>
    /// Sizes the strate texture arrays below: 5 races give 10 blink and 15 explosion textures.
    /// </summary>
    public const int NBR_RACE = 5;

    /// <summary>
    /// With p_t_scripts, the speed bar and the pause menu carry their T_ twins instead.
    /// </summary>
    public static void Construire(bool p_t_scripts) {
        GameObject v_manager = new GameObject("_Manager");
        Main_Script v_main = v_manager.AddComponent<Main_Script>();
        v_main.pu_nbr_race = NBR_RACE;
        v_main.pu_saturation_strate = 120f;
        // Names run from Strate_Blink_0 to Strate_Blink_9; in the tests, race 0 blinks with 0 and
        // 1 and race 1 with 2 and 3.
        v_main.pu_tab_texture_strate_blink = Textures("Strate_Blink_", NBR_RACE * 2);
        // Strate_Explosion_0 to Strate_Explosion_14; in the tests' sequence, race r shows 3r to
        // 3r+2.
        v_main.pu_tab_texture_strate_explosion = Textures("Strate_Explosion_", NBR_RACE * 3);
        v_main.pu_vitesse_influence = 1f;

        Audio_Race v_race = Objet_Sonore("Audio_Race").AddComponent<Audio_Race>();
        v_race.pu_loop_race_1 = Clip("Loop_Race_1");
        v_race.pu_loop_race_2 = Clip("Loop_Race_2");
        v_race.pu_loop_race_3 = Clip("Loop_Race_3");
        v_race.pu_loop_race_4 = Clip("Loop_Race_4");
        Audio_Saturation v_saturation = Objet_Sonore("Audio_Saturation").AddComponent<Audio_Saturation>();
        v_saturation.pu_loop_saturation_1 = Clip("Loop_Saturation_1");
        v_saturation.pu_loop_saturation_2 = Clip("Loop_Saturation_2");
        v_saturation.pu_loop_saturation_3 = Clip("Loop_Saturation_3");
        v_saturation.pu_loop_saturation_4 = Clip("Loop_Saturation_4");

        // The speed bar along the top of an 800 x 600 screen; level 3, timeScale 1, is lit.
        Texture[] v_on_bbg = Textures("Vitesse_On_bbg_", 5);
        Texture[] v_off_bbg = Textures("Vitesse_Off_bbg_", 5);
        Texture[] v_on_wbg = Textures("Vitesse_On_wbg_", 5);
        Texture[] v_off_wbg = Textures("Vitesse_Off_wbg_", 5);
        // The Off set is picked once, here, from the colour chosen in the main menu: 0 gives the
        // bbg textures and any other value the wbg ones.
        Texture[] v_off = Main_Manager.s_mm_choix_couleur == 0 ? v_off_bbg : v_off_wbg;
        // Button i+1 gets x 10 + 60i. For example, button 3 spans x 130 to 180 and y 540 to 590,
        // and its centre, where Program.Tap presses, is (155, 565).
        GUITexture[] v_boutons = Enumerable.Range(0, 5).Select(v_i => Bouton("GUITexture_Barre_Vitesse_" + (v_i + 1), new Rect(10 + 60 * v_i, 540, 50, 50), v_off[v_i])).ToArray();
        v_boutons[2].texture = (Main_Manager.s_mm_choix_couleur == 0 ? v_on_bbg : v_on_wbg)[2];
        foreach(GUITexture v_bouton in v_boutons) {
            // AddComponent(Type) returns a plain Component, so dynamic lets the same field
            // assignments target either script type at run time; a type lacking one of these field
            // names throws a binder error here.
            dynamic v_script = v_bouton.gameObject.AddComponent(p_t_scripts ? typeof(T_GUI_Barre_Vitesse) : typeof(GUI_Barre_Vitesse));
            v_script.pu_texture_bouton_On_bbg = v_on_bbg;
            v_script.pu_texture_bouton_Off_bbg = v_off_bbg;
            v_script.pu_texture_bouton_On_wbg = v_on_wbg;
            v_script.pu_texture_bouton_Off_wbg = v_off_wbg;
            // Each script shares the one array of all five buttons; the tests expect a tap to
            // leave only the tapped button On.
            v_script.pu_tab_boutons_vitesse = v_boutons;
        }

        string[] v_noms_pause = { "Button_Pause", "Button_Resume", "Button_Restart", "Button_Main_Menu" };
        for(int v_i = 0; v_i < v_noms_pause.Length; v_i++) {
            // Button_Pause sits alone at the bottom right. The other three stack downward in steps
            // of 70: Resume at y 350, Restart at 280, Main_Menu at 210.
            Rect v_rect = v_i == 0 ? new Rect(740, 540, 50, 50) : new Rect(300, 420 - 70 * v_i, 200, 50);
            // Built with no texture; the tests expect each button to show the Off texture of the
            // chosen colour after one frame.
            dynamic v_script = Bouton(v_noms_pause[v_i], v_rect, null).gameObject.AddComponent(p_t_scripts ? typeof(T_GUI_Menu_Pause) : typeof(GUI_Menu_Pause));
            v_script.g_texture_bouton_On_bbg = Texture(v_noms_pause[v_i] + "_On_bbg");
            v_script.g_texture_bouton_Off_bbg = Texture(v_noms_pause[v_i] + "_Off_bbg");
            v_script.g_texture_bouton_On_wbg = Texture(v_noms_pause[v_i] + "_On_wbg");
            v_script.g_texture_bouton_Off_wbg = Texture(v_noms_pause[v_i] + "_Off_wbg");
        }
        // The pause text takes y 420, the slot the column formula would give index 0, just above
        // Resume; it stays hidden until Affichage_Pause shows it.
        v_main.pu_texte_pause = Bouton("Texte_Pause", new Rect(300, 420, 200, 50), Texture("Texte_Pause"));
        v_main.pu_texte_pause.enabled = false;

        GameObject v_strate = new GameObject("Strate");
        // The strate starts on the texture named Strate; Program's state line and the tests read
        // this same _MainTex slot.
        v_strate.AddComponent<Renderer>().material.SetTexture("_MainTex", Texture("Strate"));
        v_main.pu_strate = v_strate.AddComponent<StrateTransitionAnimator>();

        // The ground on layer 8, its top at y 0, under a camera 10 units above that shows 10 units
        // of it from bottom to top.
        GameObject v_sol = new GameObject("Sol");
        v_sol.layer = 8;
        v_sol.transform.position = new Vector3(0f, -0.5f, 0f);
        // The box is centred at y -0.5, so its top is at y 0 and it spans x and z from -20 to 20;
        // beyond that, the cursor ray meets nothing.
        v_sol.AddComponent<Collider>().size = new Vector3(40f, 1f, 40f);

        GameObject v_avatar = new GameObject("Avatar");
        // A 4 x 1 x 4 trigger: another box overlaps it when the centres are closer than 2 units
        // plus that box's half-size on each axis.
        Collider v_zone = v_avatar.AddComponent<Collider>();
        v_zone.isTrigger = true;
        v_zone.size = new Vector3(4f, 1f, 4f);
        v_avatar.AddComponent<T_Avatar_Trigger>().pu_manager = v_manager;
        v_avatar.AddComponent<AudioSource>();
        Audio_Clic_Avatar v_clic = v_avatar.AddComponent<Audio_Clic_Avatar>();
        v_clic.pu_fx_repulse = Clip("Fx_Repulse");
        v_clic.pu_fx_attract = Clip("Fx_Attract");
        v_main.pu_avatar = v_avatar;

        GameObject v_camera = new GameObject("Camera");
        v_camera.transform.position = new Vector3(0f, 10f, 0f);
        // With 800 x 600 pixels and orthographic size 5, one pixel is 1/60 unit, so mouse (460,
        // 420) maps to x 1, z 2.
        v_camera.AddComponent<Camera>();
        v_camera.AddComponent<T_Camera_RC>().pu_cursor = v_avatar;

        // Each egg and being gets Pion's default 1-unit box on layer 0, standing from y -0.5 to
        // 0.5.
        v_main.pu_tab_oeufs = new[] { Pion("Oeuf", "0", 4f, 0f), Pion("Oeuf", "1", -4f, 3f), Pion("Oeuf", "2", 5f, -3f) };
        v_main.pu_tab_etres = new[] { Pion("Etre", "0", 3f, 2f), Pion("Etre", "1", -5f, -3f) };
    }

    private static GameObject Pion(string p_tag, string p_nom, float p_x, float p_z) {
        GameObject v_pion = new GameObject(p_nom);
        v_pion.tag = p_tag;
        v_pion.transform.position = new Vector3(p_x, 0f, p_z);
        v_pion.AddComponent<Collider>();
        return v_pion;
    }

    private static GUITexture Bouton(string p_nom, Rect p_rect, Texture p_texture) {
        GUITexture v_texture = new GameObject(p_nom).AddComponent<GUITexture>();
        // GetScreenRect returns pixelInset as is, so taps land on exactly these pixels.
        v_texture.pixelInset = p_rect;
        v_texture.texture = p_texture;
        return v_texture;
    }

    private static GameObject Objet_Sonore(string p_nom) {
        GameObject v_objet = new GameObject(p_nom);
        // The audio script on this object plays through this AudioSource; Etat and the tests read
        // its clip and its played list.
        v_objet.AddComponent<AudioSource>();
        return v_objet;
    }

    private static Texture Texture(string p_nom) {
        // Carries only a name; Etat and the tests identify textures by it.
        return new Texture { name = p_nom };
    }

    private static Texture[] Textures(string p_prefixe, int p_nombre) {
        // Names count up from the prefix plus 0; for example, Textures("Vitesse_On_bbg_", 5) gives
        // Vitesse_On_bbg_0 to Vitesse_On_bbg_4.
        return Enumerable.Range(0, p_nombre).Select(v_i => Texture(p_prefixe + v_i)).ToArray();
    }

    private static AudioClip Clip(string p_nom) {
        return new AudioClip { name = p_nom };
    }
}
