/*
 * Casts a ray from the mouse through the main camera each frame, up to 100 units and only against
 * dragLayer. A left press on a frame with a hit calls StartDrag, while any frame without a hit
 * calls StopDrag.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragOnCube : MonoBehaviour
{
    [SerializeField] private LayerMask dragLayer;

    [SerializeField] GameObject startCircle;
    [SerializeField] GameObject endScircle;

    bool isDraging = false;
    // Update is called once per frame
    void Update()
    {
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), 100, dragLayer))
        {
            // GetMouseButtonDown is true only on the frame of the press, so a held button starts
            // at most one drag.
            if (!isDraging && IsMouseDown())
            {
                StartDrag(Input.mousePosition);
            }
        }
        else
        {
            StopDrag();
        }
    }

    bool IsMouseUp()
    {
        return Input.GetMouseButtonUp(0);
    }

    bool IsMouseDown()
    {
        return Input.GetMouseButtonDown(0);
    }

    void StartDrag(Vector2 worldPos)
    {

    }

    void UpdateDrag(Vector2 worldPos)
    {

    }

    void StopDrag()
    {

    }
}
