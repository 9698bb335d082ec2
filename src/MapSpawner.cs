/*
 * Places the player and AI enemies on pooled stone platforms. CreatePlayer reads the saved hero
 * choice, places that hero on a stone at the start point, and sets its health and enables
 * dragging. MakeEnemy runs a coroutine that spawns enemies one at a time, each on a pooled stone
 * at a random point inside the corner markers. Whether those stones move depends on SetMove.
 * GetStonePooled reuses an inactive stone before creating a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapSpawner : MonoBehaviour
{
    public static MapSpawner Instance;
    [SerializeField] private GameObject stonePrefab;
    [SerializeField] private GameObject AiEnemyPrefab;
    [SerializeField] private Transform TopLeft, TopRight, BottomLeft, BottomRight;
    /// <summary>
    /// The local height of a unit above its stone's origin.
    /// </summary>
    public const float UnitPosY = 3.65f;
    private int enemyNumber = 1;
    [SerializeField] private Transform playerStartPos;

    [Header("Create Player")]
    [SerializeField]
    public List<GameObject> ListplayerPrefab = new List<GameObject>();

    private List<GameObject> stonePooled = new List<GameObject>();
    private float delta = 2f;
    public float SpawnBetweenDuration = 1f;
    private bool isMove;
    private System.Collections.IEnumerator makeEnemyRoutor;
    void Awake()
    {
        Instance = this;
    }

    public Player CreatePlayer(DragShootController drag, Stone stone)
    {
        GameObject gameObjectPrefab;
        
        // Choices 1–3 index the prefab list directly and anything else uses index 0. For example,
        // a saved 2 picks ListplayerPrefab[2] and gives health 7.
        int typeHerro = PlayerPrefs.GetInt("TypeHerro", 0);
        switch (typeHerro)
        {
            case 1:
                gameObjectPrefab = this.ListplayerPrefab[1];
                break;
            case 2:
                gameObjectPrefab = this.ListplayerPrefab[2];
                break;
            case 3:
                gameObjectPrefab = this.ListplayerPrefab[3];
                break;
            default:
                gameObjectPrefab = this.ListplayerPrefab[0];
                break;
        }
        
        // The choice is cleared after reading, so the next call uses the default hero unless a
        // choice is saved again.
        PlayerPrefs.SetInt("TypeHerro", 0);
        PlayerPrefs.Save();
        
        

        
        // The stone is placed first. The hero is then parented and positioned locally, so it
        // stands UnitPosY above the stone.
        stone.transform.position = playerStartPos.position;
        GameObject goUnit = Instantiate(gameObjectPrefab);
        goUnit.transform.SetParent(stone.transform);
        goUnit.transform.localPosition = new Vector3(0, UnitPosY, 0);
        Player player = goUnit.GetComponent<Player>();
        player.SetDrag(drag);
        player.SetHealth(5 + typeHerro);
        drag.AllowDrag(true);
        stone.SetUnit(player);
        return player;
    }

    

    public Stone CreateStone()
    {
        return GetStonePooled().GetComponent<Stone>();
    }

    public Stone CreateEnemy(Vector3 pos)
    {
        GameObject go = GetStonePooled();
        go.transform.position = pos;
        
        // When no AI prefab is assigned, this returns null.
        if(AiEnemyPrefab != null)
        {
            GameObject goUnit = Instantiate(AiEnemyPrefab);
            goUnit.transform.SetParent(go.transform);

            goUnit.transform.localPosition = new Vector3(0, UnitPosY, 0);

            Stone stone = go.GetComponent<Stone>();
            // SetUnit returns the stone, so the calls can be chained.
            stone.SetUnit(goUnit.GetComponent<BaseUnit>()).SetStoneSprite(false);
            return stone;
        }
        return null;
    }

    private GameObject GetStonePooled()
    {
        // activeInHierarchy also treats a stone under an inactive parent as free. The pool grows
        // only when every stone is busy.
        foreach( GameObject go in  stonePooled)
        {
            if(!go.activeInHierarchy)
            {
                go.SetActive(true);
                return go;
            }
        }
        GameObject gO = Instantiate(stonePrefab);
        stonePooled.Add(gO);
        return gO;
    }
    public void SetMove(bool isMove)
    {
        this.isMove = isMove;
    }

    public void SetEnemyNumber(int number)
    {
        enemyNumber = number;
    }

    public void MakeEnemy(int enemyNumber)
    {
        // Cancelling the previous run keeps two spawn runs from interleaving; enemies already
        // spawned remain.
        if(makeEnemyRoutor != null)
        {
            StopCoroutine(makeEnemyRoutor);
        }
        makeEnemyRoutor = MakeEnemyRoutine(enemyNumber);
        StartCoroutine(makeEnemyRoutor);
    }

    private IEnumerator MakeEnemyRoutine(int enemyNumber)
    {
        // isMove is read once per run, so changing it mid-run has no effect on that run.
        StoneMoveType movetype = isMove == true? StoneMoveType.NoScale : StoneMoveType.NoMove;
        for (int i = 0; i < enemyNumber; i++)
        {
            CreateEnemy(GetRanDomPos()).SetMove(movetype);
            // The wait comes after each spawn, so with 3 enemies and 1 s the spawns happen at 0, 1
            // and 2 s.
            yield return new WaitForSeconds(SpawnBetweenDuration);
        }
    }


    private Vector3 GetRanDomPos()
    {
        // x lies between the top corners and y between the left corners.
        float posx = UnityEngine.Random.Range(TopLeft.position.x, TopRight.position.x);
        float postY = UnityEngine.Random.Range(BottomLeft.position.y,TopLeft.position.y);
        return new Vector3(posx, postY, 0f);
    }
    private Vector3 GetRanDomPosLeft()
    {
        float delta = TopRight.position.x - TopLeft.position.x;
        float posXLeft = TopLeft.position.x;
        // The local delta shadows the 2-unit margin field. With TopLeft x -10 and TopRight x 10, x
        // falls in [-10,-2] here and in [2,10] on the right.
        float posx = UnityEngine.Random.Range(posXLeft, posXLeft + delta/2 - this.delta);
        float posY = UnityEngine.Random.Range(BottomLeft.position.y, TopLeft.position.y);
        return new Vector3(posx, posY, 0f);
    }
    private Vector3 GetRandomPosRight()
    {
        float delta = TopRight.position.x - TopLeft.position.x;
        float posXLeft = TopLeft.position.x;
        float posx = UnityEngine.Random.Range( posXLeft + delta/2 + this.delta, posXLeft + delta);
        float posY = UnityEngine.Random.Range(BottomLeft.position.y,TopLeft.position.y);
        return new Vector3(posx, posY, 0f);
    }
}
