/*
 * Scrolls this mesh's main texture horizontally by Speed UV units per second, on the renderer's
 * per-object material instance.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour
{
    [SerializeField]
    private float Speed;

    MeshRenderer mr;
    Material material;
    void Awake()
    {
        mr = GetComponent<MeshRenderer>();
        material = mr.material;
    }

    void Update()
    {
        Vector2 offset = material.mainTextureOffset;
        offset.x += Speed * Time.deltaTime;
        material.mainTextureOffset = offset;
    }
}
