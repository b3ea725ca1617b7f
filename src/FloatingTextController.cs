/*
 * Spawns pooled popup text at trans_txt's position under canvas, playing effect clip 6 first.
 * Pressing B spawns one with fixed text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextController : MonoBehaviour {

    public GameObject popupText;
    public GameObject canvas;

    public Transform trans_txt;

    public static FloatingTextController ins;

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.B))
        {
            CreateFloatingText("coming soon");
        }
    }
   public void Initialize()
    {
    }

    public void CreateFloatingText(string text)
    {
        GM_Sound.ins.PlaySound("effect", 6);
        GameObject instance = SmartPool.Spawn(popupText, trans_txt.position, Quaternion.identity);
      // Passing false keeps the spawned object's local position, rotation and scale relative to
      // canvas rather than its world placement.
      instance.transform.SetParent(canvas.transform, false);
      instance.GetComponent<FloatingText>().SetText(text);
   

    }
}
