using UnityEngine;

/// <summary>
/// Base of the home and map pages, which play bgMusic.
/// </summary>
public class BasePageManager : MonoBehaviour
{
    public AudioClip bgMusic;

    protected virtual void Start()
    {
    }
}
