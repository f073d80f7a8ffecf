/*
 * Gives each subclass one static Instance, set by the first object whose Awake runs; later objects
 * leave it unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T> {

    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = (T)this;
        }
    }



}
