using UnityEngine;

[System.Serializable]
public class T_Camera_RC : MonoBehaviour
{
    public GameObject pu_cursor;
    [System.NonSerialized]
    public static bool s_move_allowed;
    
    public virtual void Update()
    {
        // The flag is static, so one setting enables or stops cursor movement for every camera
        // using this script.
        if (s_move_allowed) {
            Ray ray = this.camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            RaycastHit hit = new RaycastHit();
            // The mask 1 << 8 limits the ray to layer 8 within 20 units, so only objects on that
            // layer can place the cursor; when the ray misses, the cursor stays where it is.
            int layer = (1 << 8);
            if (Physics.Raycast(ray, out hit, 20.0f, layer)) {
                pu_cursor.transform.position = hit.point;
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
