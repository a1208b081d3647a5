/*
 * Scrolls a renderer's main texture by moving its offset at a constant speed per second.
 */
using UnityEngine;

public class vAnimateUV : MonoBehaviour {
    public Vector2        speed;
    public Renderer       _renderer;
 
    private Vector2 offSet;
 
    // Update is called once per frame
    void Update () {
        // Scaling by deltaTime keeps the scroll rate independent of frame rate.
        offSet.x += (speed.x * Time.deltaTime );
        offSet.y += (speed.y * Time.deltaTime );
        _renderer.material.SetTextureOffset("_MainTex",offSet);
    }
}
