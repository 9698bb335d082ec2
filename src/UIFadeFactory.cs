/*
 * Shows floating UI effects above units from two pools, coin flyers and headshot markers, each
 * filled with five inactive instances in Awake. A request takes the first inactive instance and
 * activates it, or creates and keeps a new one when all are busy. An instance is only handed out
 * again after it becomes inactive. MakeMoveCoin flies a coin to the object tagged UICoinPos and
 * adds the amount to Game.Gold when the move completes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFadeFactory : MonoBehaviour
{
    public static UIFadeFactory Instance;

    [Header("Prefabs")]
    [SerializeField] private GameObject FadeTextPrefab;
    [SerializeField] private GameObject moveCoinPrefab;
    [SerializeField] private GameObject HeadShotPrefab;
    private List<GameObject> moveCoinList = new List<GameObject>();
    private List<GameObject> headShootList = new List<GameObject>();
    private GameObject posCoinGo;
    void Awake()
    {
        Instance = this;
        for (int i = 0; i < 5; i++)
        {
            GameObject go = Instantiate(moveCoinPrefab);
            go.SetActive(false);
            moveCoinList.Add(go);
        }

        for(int i = 0; i < 5; i++)
        {
            GameObject go = Instantiate(HeadShotPrefab);
            go.SetActive(false);
            headShootList.Add(go);
        }
    }
        
    void Start()
    {
        // The target is looked up once. If no object has the tag, coins are placed but never moved
        // and no gold is added.
        posCoinGo = GameObject.FindGameObjectWithTag(TAGS.UICoinPos);
    }

    public void MakeMoveCoin(int coin, BaseUnit unit)
    {
        Debug.Log("MakeMovecoin");
        MoveCoin moveCoin = GetCoinMovePooled().GetComponent<MoveCoin>();
        // The coin starts 1 unit above the unit at z = 0.
        moveCoin.transform.position = new Vector3(unit.transform.position.x, unit.transform.position.y +1f, 0);
        if(posCoinGo)
        {
            moveCoin.SetCoin(coin).StartMoveTo(posCoinGo.transform).OnCompletion(()=> {
            Game.Gold += coin;
        } );
        }
    }

    public void MakeHeadShoot(BaseUnit unit)
    {
        GameObject go = GetHeadShootPooled();
        // For a unit at (4,1), the marker appears at (4,4.3).
        go.transform.position = new Vector3(unit.transform.position.x, unit.transform.position.y+3.3f, 0f);
        go.GetComponent<HeadShotUI>().ShowEffect();
        
    }

    private GameObject GetCoinMovePooled()
    {
        for(int i = 0; i < moveCoinList.Count; i++)
        {
            GameObject go = moveCoinList[i];
            if(!go.activeInHierarchy)
            {
                go.SetActive(true);
                return go;
            }
        }
        GameObject obj = Instantiate(moveCoinPrefab);
        moveCoinList.Add(obj);
        return obj;
    }

    private GameObject GetHeadShootPooled()
    {
        for(int i = 0; i < headShootList.Count; i++)
        {
            GameObject go = headShootList[i];
            if(!go.activeInHierarchy)
            {
                go.SetActive(true);
                return go;
            }
        }
        GameObject obj = Instantiate(HeadShotPrefab);
        headShootList.Add(obj);
        return obj;
    }
}
