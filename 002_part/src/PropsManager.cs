/*
 * Supplies tree-obstacle props from an object pool made in Start, placing and activating one on
 * request and returning it to the pool on disposal.
 */
using UnityEngine;

public class PropsManager : Singleton<PropsManager>
{
    public GameObject
        treeObstaclePrefab
    ;

    PoolManager
        _treeObstaclePool
    ;

    void OnEnable()
    {
        
    }

    // Use this for initialization
    void Start()
    {
        MakePoolOfProps();
    }

    void OnDisable()
    {
        
    }

    void MakePoolOfProps()
    {
        // The pool is created with an initial size of 2.
        _treeObstaclePool = new PoolManager(treeObstaclePrefab, 2, true);
    }

    GameObject GetProps(PropsType type)
    {
        GameObject go = null;

        switch (type)
        {
            // TreePropType_1 is the only type with a case, so GetProps returns null for any other
            // PropsType and DisposeProp does nothing for it.
            case PropsType.TreePropType_1:
                go = _treeObstaclePool.GetPooledGameObject();
                break;
        }

        return go;
    }

    public GameObject InstantiateProp(PropsType type , Vector3 position , Quaternion rotation)
    {
        GameObject go = GetProps(type);

        if (go != null)
        {
            // The position is set as localPosition, so it is relative to the pooled object's
            // parent if it has one.
            go.transform.localPosition = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
        }
        return go;
    }

    public void DisposeProp(PropsType type, GameObject prop)
    {
        switch (type)
        {
            case PropsType.TreePropType_1:
                _treeObstaclePool.DisposePooledGameObject(prop);
                break;
        }
    }

}
