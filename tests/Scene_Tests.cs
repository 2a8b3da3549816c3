/*
 * Each test rebuilds the game level through Program.Demarrer, then drives it with taps, touches,
 * mouse positions and frames of 1/60 s. The checks read timeScale, the pause flag, button
 * textures, object positions and the clips each AudioSource has played. Because all this state is
 * static, a test can call Demarrer again mid-way to rebuild the level, for instance with the other
 * background colour or with the T_ scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game level as the example does and drives it with taps, the mouse and frames.
/// </summary>
public class Scene_Tests {
    /// <summary>
    /// xUnit runs this constructor before every test. It resets the colour because some tests
    /// change the static, which would otherwise carry into the next test.
    /// </summary>
    public Scene_Tests() {
        Main_Manager.s_mm_choix_couleur = 0;
        Program.Demarrer(false);
    }

    /// <summary>
    /// Texture names of the five speed buttons, button 1 first.
    /// </summary>
    private static string[] Textures_Vitesse() {
        return Enumerable.Range(1, 5).Select(v_i => Program.Composant<GUITexture>("GUITexture_Barre_Vitesse_" + v_i).texture.name).ToArray();
    }

    /// <summary>
    /// A released touch at a screen pixel, with one tap unless stated otherwise.
    /// </summary>
    private static Touch Touche(float p_x, float p_y, int p_tap_count = 1) {
        return new Touch { phase = TouchPhase.Ended, tapCount = p_tap_count, position = new Vector2(p_x, p_y) };
    }

    [Fact]
    public void Audio_Clic_Avatar_plays_repulse_attract_or_replays() {
        Audio_Clic_Avatar v_clic = Program.Composant<Audio_Clic_Avatar>("Avatar");
        v_clic.Play_Sound(0);
        v_clic.Play_Sound(1);
        // Any index other than 0 is expected to play Fx_Attract, as 7 shows.
        v_clic.Play_Sound(7);
        Assert.Equal(new[] { "Fx_Repulse", "Fx_Attract", "Fx_Attract" }, v_clic.audio.played.Select(v_clip => v_clip.name));
    }

    [Fact]
    public void Speed_bar_sets_time_scale_and_lights_the_tapped_button() {
        // The bar's steps are 0.25, 0.5, 1, 2 and 3 for buttons 1 to 5; each test here checks one
        // of them.
        Program.Tap("GUITexture_Barre_Vitesse_5");
        Assert.Equal(3f, Time.timeScale);
        Assert.Equal(new[] { "Vitesse_Off_bbg_0", "Vitesse_Off_bbg_1", "Vitesse_Off_bbg_2", "Vitesse_Off_bbg_3", "Vitesse_On_bbg_4" }, Textures_Vitesse());

        Main_Manager.s_mm_choix_couleur = 1;
        // A rebuild after switching to colour 1 must light the wbg textures instead.
        Program.Demarrer(false);
        Program.Tap("GUITexture_Barre_Vitesse_1");
        Assert.Equal(0.25f, Time.timeScale);
        Assert.Equal("Vitesse_On_wbg_0", Textures_Vitesse()[0]);
    }

    [Fact]
    public void Speed_bar_ignores_pause_misses_disabled_buttons_double_taps_and_two_fingers() {
        Program.Tap("GUITexture_Barre_Vitesse_3");
        string[] v_lit_3 = Textures_Vitesse();
        Main_Script.s_pause = true;
        Program.Tap("GUITexture_Barre_Vitesse_5");
        Main_Script.s_pause = false;
        // (790, 10) is outside every button: Rect.Contains excludes the right edge at 790 of
        // Button_Pause, and y 10 is below the bar.
        Program.Toucher(Touche(790f, 10f));
        Program.Composant<GUITexture>("GUITexture_Barre_Vitesse_5").enabled = false;
        Program.Tap("GUITexture_Barre_Vitesse_5");
        Program.Composant<GUITexture>("GUITexture_Barre_Vitesse_5").enabled = true;
        // (275, 565) is inside button 5 (x 250 to 300), yet a double tap and a two-finger touch
        // are both expected to leave speed 1.
        Program.Toucher(Touche(275f, 565f, 2));
        Program.Toucher(Touche(275f, 565f), Touche(275f, 565f));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(v_lit_3, Textures_Vitesse());
    }

    [Fact]
    public void T_speed_bar_sets_half_speed_on_button_2() {
        Program.Demarrer(true);
        Program.Tap("GUITexture_Barre_Vitesse_2");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("Vitesse_On_bbg_1", Textures_Vitesse()[1]);
    }

    [Fact]
    public void T_pause_menu_pauses_and_resumes_at_the_chosen_speed() {
        Program.Demarrer(true);
        Program.Tap("GUITexture_Barre_Vitesse_4");
        Program.Tap("Button_Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Main_Script.s_pause);
        Program.Tap("Button_Resume");
        // Resume restores the speed chosen before the pause, 2 from button 4.
        Assert.Equal(2f, Time.timeScale);
        Assert.False(Main_Script.s_pause);
    }

    [Fact]
    public void Avatar_trigger_draws_the_eggs_and_beings_inside_it() {
        // Worked case: x (580 - 400)/60 = 3 puts the cursor at (3, 0, 0). Its trigger spans x 1 to
        // 5 and z -2 to 2, which overlaps egg 0 at (4, 0, 0) and being 0 at (3, 0, 2), but not egg
        // 2, whose z gap of 3 exceeds 2 + 0.5. At 1 unit/s for 0.5 s, egg 0 moves to x 3.5 and
        // being 0 to z 1.5.
        Input.mousePosition = new Vector3(580f, 300f, 0f);
        Program.Attendre(0.5f);
        Main_Script v_main = Program.Composant<Main_Script>("_Manager");
        Assert.Equal(3.5f, v_main.pu_tab_oeufs[0].transform.position.x, 2);
        Assert.Equal(1.5f, v_main.pu_tab_etres[0].transform.position.z, 2);
        Assert.Equal(new Vector3(5f, 0f, -3f), v_main.pu_tab_oeufs[2].transform.position);
    }

    [Fact]
    public void Race_music_starts_then_follows_the_races_alive_at_each_loop_end() {
        AudioSource v_source = Program.Composant<AudioSource>("Audio_Race");
        Program.Attendre(0.4f);
        Assert.Empty(v_source.played);
        // The first loop begins between 0.4 and 0.6 s.
        Program.Attendre(0.2f);
        Assert.Equal(new[] { "Loop_Race_1" }, v_source.played.Select(v_clip => v_clip.name));
        Program.Tap("GUITexture_Barre_Vitesse_5");
        // At speed 3 the next clip still waits for the loop's real-time end.
        Program.Attendre(21.2f);
        Assert.Single(v_source.played);
        Program.Attendre(0.2f);
        Assert.Equal(new[] { "Loop_Race_1", "Loop_Race_2" }, v_source.played.Select(v_clip => v_clip.name));

        Audio_Race v_race = Program.Composant<Audio_Race>("Audio_Race");
        // The level starts with five races, and Find_Next_Loop(5) is expected to give 1, the slot
        // of Loop_Race_2 played above.
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 2, 2, 3, 0 }, Enumerable.Range(0, 10).Select(v_race.Find_Next_Loop));
    }

    [Fact]
    public void Pause_menu_pauses_resumes_restarts_and_leaves_for_the_main_menu() {
        string[] v_boutons = { "Button_Pause", "Button_Resume", "Button_Restart", "Button_Main_Menu" };
        Main_Manager.s_mm_choix_couleur = 1;
        Program.Demarrer(false);
        Program.Attendre(Program.FRAME);
        Assert.All(v_boutons, v_nom => Assert.Equal(v_nom + "_Off_wbg", Program.Composant<GUITexture>(v_nom).texture.name));
        Main_Manager.s_mm_choix_couleur = 0;
        Program.Demarrer(false);
        Program.Attendre(Program.FRAME);
        Assert.All(v_boutons, v_nom => Assert.Equal(v_nom + "_Off_bbg", Program.Composant<GUITexture>(v_nom).texture.name));

        GUITexture v_texte = Program.Composant<GUITexture>("Texte_Pause");
        Program.Tap("GUITexture_Barre_Vitesse_4");
        Program.Tap("Button_Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Main_Script.s_pause);
        Assert.True(v_texte.enabled);
        Program.Tap("Button_Resume");
        Assert.Equal(2f, Time.timeScale);
        Assert.False(Main_Script.s_pause);
        // Main_Script hides the pause text only in its next Update, hence the extra frame.
        Program.Attendre(Program.FRAME);
        Assert.False(v_texte.enabled);

        GameObject v_manager = GameObject.Find("_Manager");
        Program.Tap("Button_Pause");
        Program.Tap("Button_Restart");
        // LoadLevel takes effect at the end of a frame, so the new _Manager exists only after this
        // step.
        Program.Attendre(Program.FRAME);
        Assert.Equal(Niveau_Jeu.NIVEAU_JEU, Application.loadedLevel);
        Assert.NotSame(v_manager, GameObject.Find("_Manager"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Main_Script.s_pause);
        Program.Tap("Button_Main_Menu");
        Assert.Equal(Niveau_Jeu.NIVEAU_MENU, Application.loadedLevel);
        // The main menu level builds nothing here, so no objects remain.
        Assert.Empty(Engine.objects);
    }

    [Fact]
    public void Strate_fills_with_scaled_time_then_blinks_explodes_and_passes_to_the_next_race() {
        StrateTransitionAnimator v_strate = Program.Composant<StrateTransitionAnimator>("Strate");
        Program.Tap("GUITexture_Barre_Vitesse_5");
        // deltaTime is scaled, so 1 s at speed 3 adds 3 to the 120 limit.
        Program.Attendre(1f);
        Assert.Equal(3f, Main_Script.s_partie.Get_Saturation(), 1);

        List<string> v_textures = new List<string>();
        for(int v_race = 1; v_race <= 2; v_race++) {
            // About 2,400 frames fill one strate at speed 3; the 6,000-frame cap stops a stuck
            // loop.
            for(int v_frame = 0; v_frame < 6000 && Main_Script.s_partie.Get_Next_Race() != v_race; v_frame++) {
                Engine.Step(Program.FRAME);
                string v_texture = v_strate.renderer.material.GetTexture("_MainTex").name;
                // Only changes are recorded, so a texture held for several frames appears once.
                if(v_texture != v_textures.LastOrDefault())
                    v_textures.Add(v_texture);
            }
            Assert.True(Main_Script.s_partie.Get_Saturation() < 0.1f);
            Assert.Equal(0, v_strate.Get_Etat_Transition());
        }
        Assert.Equal(new[] { "Strate", "Strate_Blink_1", "Strate_Blink_0", "Strate_Blink_1", "Strate_Blink_0", "Strate_Blink_1", "Strate_Blink_0", "Strate_Blink_1",
            "Strate_Explosion_0", "Strate_Explosion_1", "Strate_Explosion_2",
            "Strate_Blink_3", "Strate_Blink_2", "Strate_Blink_3", "Strate_Blink_2", "Strate_Blink_3", "Strate_Blink_2", "Strate_Blink_3",
            "Strate_Explosion_3", "Strate_Explosion_4", "Strate_Explosion_5" }, v_textures);
    }

    [Fact]
    public void Saturation_music_follows_the_fill_ratio_at_each_loop_end() {
        AudioSource v_source = Program.Composant<AudioSource>("Audio_Saturation");
        Program.Tap("GUITexture_Barre_Vitesse_5");
        // The loops last 21.333 real seconds at any speed: at 3 the strate is 64.5 of 120 when the first ends.
        Program.Attendre(22f);
        Assert.Equal(new[] { "Loop_Saturation_1", "Loop_Saturation_3" }, v_source.played.Select(v_clip => v_clip.name));

        Audio_Saturation v_saturation = Program.Composant<Audio_Saturation>("Audio_Saturation");
        // With a limit of 120, fills of 30, 60 and 90 give 1, 2 and 3; 64.5 of 120 therefore gives
        // index 2, Loop_Saturation_3. With a limit of 0, a saturation of 0 is expected to give 0
        // and a saturation of 5 to give 3.
        Assert.Equal(new[] { 1, 2, 3, 0, 3 }, new[] { v_saturation.Find_Next_Loop(30f, 120f), v_saturation.Find_Next_Loop(60f, 120f),
            v_saturation.Find_Next_Loop(90f, 120f), v_saturation.Find_Next_Loop(0f, 0f), v_saturation.Find_Next_Loop(5f, 0f) });
    }

    private static (float, float, float) Arrondi(Vector3 p_position) {
        // Positions come from float steps of 1/60 unit, so exact matches are avoided.
        return (MathF.Round(p_position.x, 3), MathF.Round(p_position.y, 3), MathF.Round(p_position.z, 3));
    }

    [Fact]
    public void Cursor_goes_to_the_ground_under_the_mouse_while_the_game_is_not_paused() {
        Transform v_avatar = Program.Composant<Transform>("Avatar");
        Input.mousePosition = new Vector3(460f, 420f, 0f);
        Program.Attendre(0.1f);
        // x (460 - 400)/60 = 1 and z (420 - 300)/60 = 2, and the ray stops on the ground top at y
        // 0.
        Assert.Equal((1f, 0f, 2f), Arrondi(v_avatar.position));
        // Over egg 0, whose box on layer 0 stands above the ground.
        Input.mousePosition = new Vector3(640f, 300f, 0f);
        Program.Attendre(0.1f);
        // y 0 rather than 0.5 shows that the cursor ray skips the egg's layer-0 box and lands on
        // the ground.
        Assert.Equal((4f, 0f, 0f), Arrondi(v_avatar.position));
        // Off the 40-unit ground, where the ray meets nothing.
        Input.mousePosition = new Vector3(2000f, 300f, 0f);
        Program.Attendre(0.1f);
        // x (2000 - 400)/60 ≈ 26.7 is past the ground's edge at 20, so the cursor keeps its last
        // position.
        Assert.Equal((4f, 0f, 0f), Arrondi(v_avatar.position));
        Program.Tap("Button_Pause");
        Input.mousePosition = new Vector3(100f, 100f, 0f);
        Program.Attendre(0.1f);
        // In pause the camera is not allowed to move the cursor, so mouse (100, 100) changes
        // nothing.
        Assert.Equal((4f, 0f, 0f), Arrondi(v_avatar.position));
    }
}
