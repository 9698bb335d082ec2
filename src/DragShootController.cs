/*
 * Turns touch drags into aim and shot vectors. Each frame, a touch that begins inside the
 * configured screen zone (all, left half or right half) starts a drag and shows two circles and a
 * line. Moving touches move the end circle and raise OnDragMove with (start − end)·FixPower. The
 * drag ends when an in-zone touch ends or cancels, or when no touch is left in the zone. EndDrag
 * then raises OnDragShoot only if the drag was longer than CanShootDistance. AllowDrag(false)
 * stops all processing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
public class DragShootController : MonoBehaviour
{
    [Header("Setup")]
    [SerializeField] private Color unShootColor = Color.red;
    [SerializeField] private Color canShootColor = Color.green;
    [SerializeField] private GameObject startCircle;
    [SerializeField] private GameObject endCircle;
    [SerializeField] [Range(.2f, 10f)] private float CanShootDistance = 1;
    [SerializeField] [Range (.5f, 5f)]  private float FixPower = 1;
    [SerializeField] private LineRenderer lineRender;
    [SerializeField] private DragType dragType;
    private SpriteRenderer startCircleRender;
    private SpriteRenderer endCircleRender;
    /// <summary>
    /// The empty default delegates let both events be invoked without a null check when no one has
    /// subscribed.
    /// </summary>
    public event Action<bool, Vector2> OnDragMove = delegate{  };
    public event Action<Vector2> OnDragShoot = delegate{  };
    
    
    private Transform startCircleTransform, endCircleTransform;
    private bool isDraging;
    private bool Allow = true;
    private void Awake() 
    {
        startCircleRender = startCircle.GetComponent<SpriteRenderer>();
        endCircleRender = endCircle.GetComponent<SpriteRenderer>();
        // The drag line is drawn in the "DragLine" sorting layer.
        lineRender.sortingLayerName = "DragLine";
        startCircleTransform = startCircle.transform;
        endCircleTransform = endCircle.transform;
    }

    private void Update()
    {
        if(!Allow)
        {
            return;
        }
        if(Input.touchCount >0)
        {
            // Only the first touch is tested against UI. If it begins over a UI element the whole
            // frame is skipped, so tapping a button does not start aiming.
            if(Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
            {
                int fingerID = Input.GetTouch(0).fingerId;
                if(EventSystem.current.IsPointerOverGameObject(fingerID))
                {
                    return;
                }
            }
        }
        // The first beginning touch decides the frame: outside the zone it ends Update for this
        // frame, inside it starts the drag. A new in-zone touch during a drag restarts the drag
        // from that touch.
        for(int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == UnityEngine.TouchPhase.Began)
            {
                if(!CheckArea(Input.GetTouch(i).position))
                {
                    return;
                }
                else
                {
                    isDraging = true;
                    StartDrag(Input.GetTouch(i).position);
                    break;
                }
            }
        }
        if(isDraging)
        {
            // Every in-zone moving touch updates the drag, so when several fingers move, the
            // highest index wins this frame.
            for(int i = 0; i < Input.touchCount; i++)
            {
                if(CheckArea(Input.GetTouch(i).position))
                {
                    if(Input.GetTouch(i).phase == UnityEngine.TouchPhase.Moved)
                    {
                        UpdateDrag(Input.GetTouch(i).position);
                    }
                    if(Input.GetTouch(i).phase == UnityEngine.TouchPhase.Ended || Input.GetTouch(i).phase == UnityEngine.TouchPhase.Canceled)
                    {
                        isDraging = false;
                        EndDrag();
                        return;
                    }
                }
            }
            // With no touch in the zone, including when there are no touches at all, the drag ends
            // and may still shoot.
            bool allZone = false;
            for(int i = 0; i < Input.touchCount; i++)
            {
                if(CheckArea(Input.GetTouch(i).position))
                {
                    allZone = true;
                    break;
                }
            }
            if(!allZone)
            {
                isDraging = false;
                EndDrag();
                return;
            }
        }
    }

    public void AllowDrag(bool AllowDrag)
    {
        Allow = AllowDrag;
    }
    private void DrawLine(Vector2 start, Vector2 end)
    {
        lineRender.SetPosition(0,start);
        lineRender.SetPosition(1, end);
    }

    private bool CheckArea(Vector2 mousePos)
    {
        if(dragType == DragType.AllZone)
        {
            return true;
        }
        else if(dragType == DragType.Left)
        {
            // Screen.width/2 is integer division. At width 1080 the left zone needs x < 539 and
            // the right zone x >541; touches in between belong to neither.
            if(mousePos.x < Screen.width/2 -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if(dragType == DragType.Right)
        {
            if(mousePos.x > Screen.width/2 +1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        // An unrecognised DragType never allows dragging.
        return false;
    }

    // Drag 
    private void StartDrag(Vector2 mouseInput)
    {
        startCircle.SetActive(true);
        endCircle.SetActive(true);
        lineRender.gameObject.SetActive(true);
        // The cast to Vector2 drops the camera's z, so the circles sit at z = 0.
        startCircleTransform.position = (Vector2)Camera.main.ScreenToWorldPoint(mouseInput);
        endCircleTransform.position = startCircleTransform.position;
    }

    private void UpdateDrag(Vector2 mouseInput)
    {
        endCircleTransform.position = (Vector2)Camera.main.ScreenToWorldPoint(mouseInput);
        // The colours show whether releasing now would shoot, using the same threshold as EndDrag.
        if(Vector2.Distance(endCircleTransform.position, startCircleTransform.position) > CanShootDistance)
        {
            startCircleRender.color = canShootColor;
            endCircleRender.color = canShootColor;
        }
        else
        {
            startCircleRender.color = unShootColor;
            endCircleRender.color = unShootColor;
        }
        // Aim preview uses start minus end, the same vector that EndDrag shoots.
        OnDragMove(true, (startCircleTransform.position - endCircleTransform.position)* FixPower);
        DrawLine(startCircleTransform.position, endCircleTransform.position);
    }
    private void EndDrag()
    {
        startCircle.SetActive(false);
        endCircle.SetActive(false);
        lineRender.gameObject.SetActive(false);
        // The circles are hidden first, but their positions remain. With threshold 1, start (0,0)
        // and end (-2,-1), the distance is 2.24, which shoots (2,1)·FixPower.
        if(Vector2.Distance(startCircleTransform.position, endCircleTransform.position) > CanShootDistance)
        {
            OnDragShoot((startCircleTransform.position - endCircleTransform.position)*FixPower);
        }
        
    }
}
