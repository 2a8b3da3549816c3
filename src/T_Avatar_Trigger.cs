/*
 * While another collider stays in this trigger, its name is parsed as an integer and passed to the
 * Main_Script on pu_manager, with the tag choosing the egg or the being calculation.
 */
using UnityEngine;

[System.Serializable]
public class T_Avatar_Trigger : MonoBehaviour
{
    public GameObject pu_manager;
    
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.tag == "Oeuf") {
            ((Main_Script)(pu_manager.GetComponent(typeof(Main_Script)))).Calcul_Influence_Oeuf(System.Convert.ToInt32(other.name));
        }
        else {
            if (other.tag == "Etre") {
                ((Main_Script)(pu_manager.GetComponent(typeof(Main_Script)))).Calcul_Influence_Etre(System.Convert.ToInt32(other.name));
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
