/*
 * Each frame maps targetRect's world left and right edges into the material's _MinX and _MaxX,
 * normalized by ReferencedRect's width.
 */
using UnityEngine;

public class ShaderRect : MonoBehaviour
{
    public Material targetMat;
    public RectTransform ReferencedRect;
    public RectTransform targetRect;
    
    void Start()
    {
        
    }

    void Update()
    {
        var corners1 = new Vector3[4];
        var corners2 = new Vector3[4];
        targetRect.GetWorldCorners(corners1);
        ReferencedRect.GetWorldCorners(corners2);
        float Width=(corners2[2].x-corners2[1].x);
        // Example: width 10 and a left edge at -5 give (-5 + 5) / 10 = 0.
        targetMat.SetFloat("_MinX",(corners1[0].x+Width/2)/Width);
        targetMat.SetFloat("_MaxX", (corners1[2].x+Width/2)/Width);
    }
}
