/*
 * Marks its GameObject to survive scene loads once Start runs.
 */
using UnityEngine;

public class ManagedResources : MonoBehaviour
{

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
