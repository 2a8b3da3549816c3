using System;

using UnityEngine;

/// <summary>
/// The main menu's manager. The game level reads only the background colour picked there.
/// </summary>
[Serializable]
public class Main_Manager : MonoBehaviour {
    /// <summary>
    /// 0 is the black background, any other value the white one.
    /// </summary>
    public static int s_mm_choix_couleur;
}
