/*
 * Keeps a GameObject alive while its particle systems play and destroys it once they have all
 * finished. Init gives each entry an end time of now + duration + startLifetime + startDelay.
 * KillLoop stops looping and either re-estimates that end time or sets a fixed time to live.
 * Process marks an entry dead when its time is up and reports whether it is still active. The
 * component inits entries in Awake, checks them every LateUpdate and destroys the object when none
 * is active and autoDestruct is set.
 */
using UnityEngine;

[System.Serializable]
public struct clParticleData
{
    public ParticleSystem particleSystem;
    public bool autoDestruct;

    /// <summary>
    /// Only KillLoop(float) sets these two: the entry dies once Time.time reaches their sum.
    /// </summary>
    private float lifeTime;
    private float deathTagTimeStamp;

    private bool taggedForDestruction;
    private bool forceTimeToLive;

    private bool isDead;
    private float estimatedAutoDestructLifeTime;

    public void Init()
    {
        taggedForDestruction = false;
        forceTimeToLive = false;
        isDead = false;
        if (!particleSystem)
        {
            isDead = true;
            Debug.Log("Warning: No Particle System Attached! System Disabled.");
        }
        else
        {
            // Example: Init at time 10 with duration 2, start lifetime 1 and delay 0.5 gives 13.5.
            // This deadline only counts while autoDestruct is set.
            estimatedAutoDestructLifeTime = Time.time + particleSystem.duration + particleSystem.startLifetime + particleSystem.startDelay;
        }
    }

    public bool Process()
    {
        //returns true if active
        if (isDead)
            return false;

        if (particleSystem == null)
        {
            isDead = true;
            return false;
        }

        // A forced time to live replaces the estimate entirely, even if the estimate would end
        // sooner.
        if (forceTimeToLive)
        {
            if (lifeTime + deathTagTimeStamp <= Time.time)
            {
                isDead = true;
                particleSystem.enableEmission = false;
            }
            return (!isDead);
        }

        if (autoDestruct && estimatedAutoDestructLifeTime < Time.time)
        {
            isDead = true;
            particleSystem.enableEmission = false;
        }

        return (!isDead);

    }

    public void KillLoop()
    {
        // Only the first KillLoop of either form takes effect, and later calls keep its deadline.
        if (taggedForDestruction)
            return; //already killed

        if (particleSystem == null)
            return; //no particle system
        
        taggedForDestruction = true;
        particleSystem.loop = false;
        particleSystem.emissionRate = 0;
        estimatedAutoDestructLifeTime = Time.time + particleSystem.duration + particleSystem.startLifetime + particleSystem.startDelay;
        autoDestruct = true;

    }

    public void KillLoop(float timeToLive)
    {
        if (taggedForDestruction)
            return; //already killed

        if (particleSystem == null)
            return; //no particle system

        taggedForDestruction = true;
        forceTimeToLive = true;

        lifeTime = timeToLive;
        deathTagTimeStamp = Time.time;
        particleSystem.loop = false;
        particleSystem.emissionRate = 0;
        autoDestruct = true;

    }
}



public class clAutoDestructParticleSystem : MonoBehaviour
{
    public bool overrideLayer;
    public string sortingLayerName = "";

    public clParticleData[] particles;
    public bool autoDestruct = true;

    void Awake()
    {
        //Initializes Data

        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Init();

            //override layers
            if (overrideLayer && particles[i].particleSystem)
            {
                particles[i].particleSystem.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
            }
        }
    }

    void LateUpdate()
    {
        //Check particles
        bool allDead = true;

        // Every entry is processed, even after an active one is found, because Process also marks
        // entries dead and stops their emission. With an empty array allDead stays true, so with
        // autoDestruct set the object is destroyed on its first LateUpdate.
        for (int i = 0; i < particles.Length; i++)
        {
            //returns true if active
            if (particles[i].Process())
                allDead = false;
        }

        //destroys the whole gameObject
        if (autoDestruct && allDead)
            Destroy(gameObject); //destroys with the gameObject
    }

    public void KillLoop()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].KillLoop();
        }
    }

    public void KillLoop(float timeToLive)
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].KillLoop(timeToLive);
        }
    }
}
