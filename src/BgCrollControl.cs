/*
 * Parallax background. Each frame, the camera's horizontal movement scrolls the material's texture
 * offset, and its vertical movement shifts this object the opposite way, scaled by speedX and
 * speedY.
 */
using UnityEngine;

public class BgCrollControl : MonoBehaviour
{
    public float speedX;
    public float speedY;
    public Renderer render;
    Vector3 LasPos;
    Vector3 deltaPos;
    void Start()
    {
        LasPos = Camera.main.transform.position;
        render.sortingLayerName = "bg";
    }


    void Update()
    {
        deltaPos = Camera.main.transform.position - LasPos;
        if (deltaPos != Vector3.zero)
        {
            // The offset step is camera dx × smoothDeltaTime × speedX; for example, dx 0.5,
            // smoothDeltaTime 0.02 and speedX 2 give +0.02. Reading render.material gives this
            // renderer its own material copy.
            render.material.mainTextureOffset += new Vector2((Camera.main.transform.position.x - LasPos.x) * Time.smoothDeltaTime * speedX, 0);
            if (Mathf.Abs(render.material.mainTextureOffset.x) >= 1)
            {
                render.material.mainTextureOffset = new Vector2(0, 0);
            }
            else if (Mathf.Abs(render.material.mainTextureOffset.x) <= 0)
            {
                render.material.mainTextureOffset = new Vector2(1, 0);
            }
            transform.localPosition += new Vector3(0f, -deltaPos.y * speedY, 0f);
            LasPos = Camera.main.transform.position;
        }

    }
}
