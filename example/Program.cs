using System;
using System.Globalization;
using System.Linq;

using UnityEngine;

/// <summary>
/// The start: does the engine's part and no more. It loads the game level, runs frames of 1/60 s,
/// feeds the touches and the mouse that commands on standard input ask for, and prints one line of
/// what the scripts did after each command:
/// tap NAME, mouse X Y, wait SECONDS, sound N.
/// </summary>
public static class Program {
    public const float FRAME = 1f / 60f;

    public static void Main() {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Demarrer(false);
        // The level's first frame runs before any command.
        Engine.Step(FRAME);
        string v_ligne;
        while((v_ligne = Console.ReadLine()) != null) {
            string[] v_mots = v_ligne.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if(v_mots.Length == 0)
                continue;
            switch(v_mots[0]) {
            case "tap":
                Tap(v_mots[1]);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(v_mots[1]), float.Parse(v_mots[2]), 0f);
                break;
            case "wait":
                Attendre(float.Parse(v_mots[1]));
                break;
            case "sound":
                // The avatar's click event, wired in the editor in the game.
                ((Audio_Clic_Avatar)GameObject.Find("Avatar").GetComponent(typeof(Audio_Clic_Avatar))).Play_Sound(int.Parse(v_mots[1]));
                break;
            default:
                Console.WriteLine("unknown command: " + v_ligne);
                continue;
            }
            Console.WriteLine(Etat());
        }
    }

    /// <summary>
    /// Starts the program on the game level, the mouse at the middle of the screen.
    /// </summary>
    public static void Demarrer(bool p_t_scripts) {
        Engine.levelLoader = v_niveau => {
            if(v_niveau != Niveau_Jeu.NIVEAU_MENU)
                Niveau_Jeu.Construire(p_t_scripts);
        };
        Engine.Start(Niveau_Jeu.NIVEAU_JEU);
        Input.mousePosition = new Vector3(400f, 300f, 0f);
    }

    /// <summary>
    /// Runs one frame with these touches down.
    /// </summary>
    public static void Toucher(params Touch[] p_touches) {
        Input.touches = p_touches;
        Engine.Step(FRAME);
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// A one-finger tap released on the middle of that GUITexture.
    /// </summary>
    public static void Tap(string p_nom) {
        Rect v_rect = Composant<GUITexture>(p_nom).GetScreenRect();
        Toucher(new Touch { phase = TouchPhase.Ended, tapCount = 1, position = new Vector2(v_rect.x + v_rect.width / 2f, v_rect.y + v_rect.height / 2f) });
    }

    public static void Attendre(float p_secondes) {
        for(int v_i = (int)Math.Round(p_secondes / FRAME); v_i > 0; v_i--)
            Engine.Step(FRAME);
    }

    public static T Composant<T>(string p_nom) where T : Component {
        return (T)GameObject.Find(p_nom).GetComponent(typeof(T));
    }

    public static string Etat() {
        string v_etat = $"level {Application.loadedLevel} | timeScale {Time.timeScale} | pause {Main_Script.s_pause}";
        if(GameObject.Find("_Manager") == null)
            return v_etat;
        Main_Script v_main = Composant<Main_Script>("_Manager");
        Partie v_partie = Main_Script.s_partie;
        string v_lit = string.Join(",", Enumerable.Range(1, 5).Where(v_i => Composant<GUITexture>("GUITexture_Barre_Vitesse_" + v_i).texture.name.Contains("_On_")));
        return v_etat + $" | lit {v_lit}"
            + $" | race {Clip("Audio_Race")} | saturation {Clip("Audio_Saturation")} | clic {Clip("Avatar")}"
            + $" | strate {v_partie.Get_Saturation():F2}/{v_partie.Get_Saturation_Next_Strate()} next race {v_partie.Get_Next_Race()}"
            + $" texture {v_main.pu_strate.renderer.material.GetTexture("_MainTex").name}"
            + $" | cursor {Position(v_main.pu_avatar)}"
            + $" | oeufs {string.Join(" ", v_main.pu_tab_oeufs.Select(Position))}"
            + $" | etres {string.Join(" ", v_main.pu_tab_etres.Select(Position))}"
            + $" | pause text {(v_main.pu_texte_pause.enabled ? "shown" : "hidden")}";
    }

    private static string Clip(string p_nom) {
        return Composant<AudioSource>(p_nom).clip?.name ?? "-";
    }

    private static string Position(GameObject p_objet) {
        Vector3 v_position = p_objet.transform.position;
        return $"({v_position.x:F2},{v_position.y:F2},{v_position.z:F2})";
    }
}
