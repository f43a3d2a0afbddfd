using UnityEngine;
using System.Collections.Generic;
 
public class GameObjectPool : MonoBehaviour
{
    [SerializeField] private GameObject m_prefab;
    [SerializeField] private int m_initialPoolSize = 100;
 
    private Queue<GameObject> m_available = new Queue<GameObject>();
 
    private void Awake()
    {
        // Creates the whole pool up front in Awake, inactive. The objects are not parented to the
        // pool until they have been returned once.
        while(m_available.Count < m_initialPoolSize)
        {
            CreatePoolObject();
        }
    }
     
    private void CreatePoolObject()
    {
        GameObject go = Instantiate(m_prefab);
        go.SetActive(false);
        m_available.Enqueue(go);
    }
 
    void Start () {
     
    }
     
    void Update () {
     
    }
     
    public GameObject Fetch()
    {
        // An empty pool grows by one instead of failing, so the pool never runs out.
        if(m_available.Count == 0)
        {
            CreatePoolObject();
        }
     
        GameObject go = m_available.Dequeue();
        go.transform.SetParent(null);
        go.SetActive(true);
        return go;
    }
     
    public void Return(GameObject go)
    {
        // Return does not check for duplicates. Returning the same object twice would queue it
        // twice.
        go.transform.parent = transform;
        go.SetActive(false);
        m_available.Enqueue(go);
    }
}
