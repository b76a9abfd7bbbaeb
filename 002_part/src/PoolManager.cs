using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A plain class, not a MonoBehaviour; each instance pools clones of one prefab.
/// </summary>
public class PoolManager
{
    /// <summary>
    /// One root shared by every pool, parented under GamePlayManager's gamePlay object.
    /// </summary>
    static GameObject Pool_Manager;
    GameObject _gameObjectToBePool;
    int _startingPoolAmmount;
    GameObject parent;
    List <GameObject> _nonUsedPool = new List<GameObject>();
    bool _canGrow = true;

    public PoolManager(GameObject gameObjectForPool, int startingAmount, bool canGrowFurther)
    {
        _gameObjectToBePool = gameObjectForPool;
        _startingPoolAmmount = startingAmount;
        _canGrow = canGrowFurther;
        InstantiatePool( _startingPoolAmmount);
    }

    void InstantiatePool( int count)
    {//Initialize the required pool
        // Created lazily by the first pool. gamePlay must exist at that point.
        if(Pool_Manager == null)
        {
            Pool_Manager = new GameObject();
            Pool_Manager.name = "Pool_Manager";
            Pool_Manager.transform.parent = Singleton<GamePlayManager>.Instance.gamePlay.transform;
        }

        if(parent == null)
        {
            parent = new GameObject();
            parent.name = "Pool_" +  _gameObjectToBePool.name;
            parent.transform.parent = Pool_Manager.transform;
        }

        for(int i = 0; i < count; i++)
        {
            // Clones start inactive and sit in the free list until requested.
            GameObject NewPooledGameObject = (GameObject) GameObject.Instantiate(_gameObjectToBePool);
            NewPooledGameObject.SetActive(false);
            NewPooledGameObject.transform.parent = parent.transform;
            _nonUsedPool.Add(NewPooledGameObject);
        }
    }
    /// <summary>
    /// The returned object leaves the free list; the caller owns it until DisposePooledGameObject.
    /// </summary>
    public GameObject GetPooledGameObject()
    {
        // With growth off, callers must not ask for more objects than are free, because indexing
        // an empty list throws.
        if (_nonUsedPool.Count == 0 && _canGrow)
        {//if the pool has no more free game object and can grow then instantiate a new one
            InstantiatePool(1);
        }

        int i = 0;

        GameObject pooledGameObject = _nonUsedPool[i];

        // Skips listed objects that are still active. Running past the end adds one clone even
        // when growth is off.
        while (pooledGameObject.activeSelf)
        {//find the first free gameobject
            i++;
            if (i == _nonUsedPool.Count)
            {
                InstantiatePool(1);
            }
            pooledGameObject = _nonUsedPool[i];
        }
        _nonUsedPool.RemoveAt(i);
        return pooledGameObject;

    }

    /// <summary>
    /// Re-adds without a duplicate check, so disposing the same object twice lists it twice.
    /// </summary>
    public void DisposePooledGameObject(GameObject pooledGameObject)
    {//user needs to say to this class which is the free game object
        _nonUsedPool.Add(pooledGameObject);
        pooledGameObject.SetActive(false);
    }
}
