/*
 * Destroys its game object `delay` seconds after Start. If a ParticleSystem is attached, it stops
 * emitting first and destruction waits half its duration. Reset cancels every pending Invoke on
 * this component and restarts the countdown.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float delay;

    // Use this for initialization
    private void Start()
    {
        Invoke("DestroyThis", delay);
    }

    private void DestroyThis()
    {
        ParticleSystem particleSys = GetComponent<ParticleSystem>();
        if (particleSys)
        {
            particleSys.Stop();
            Destroy(gameObject, particleSys.duration * 0.5f);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Reset()
    {
        CancelInvoke();
        Invoke("DestroyThis", delay);
    }
}
