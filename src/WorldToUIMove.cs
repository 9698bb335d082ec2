/*
 * Each frame, moves this world object toward the UI object found by tag. It treats that object's
 * position as screen coordinates and converts it to a world point 5 units in front of the main
 * camera.
 */
using UnityEngine;

public class WorldToUIMove : MonoBehaviour
{
    [SerializeField]
    float Speed = 10;
    [SerializeField]
    string TagUI = TAGS.UICoinPos;
    GameObject uiGo;
    void Start()
    {
        StartMove(TagUI);
    }

    public void StartMove(string UITag)
    {
        uiGo = GameObject.FindGameObjectWithTag(UITag);
    }

    void Update()
    {
        Vector3 screenPos = uiGo.transform.position + new Vector3(0, 0, 5);
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
        // MoveTowards steps at most Speed units per frame, not per second.
        transform.position = Vector3.MoveTowards(transform.position, worldPos, Speed);
    }
}
