/*
 * Sets the Animator's shoot flag when a shot is fired and clears it about 0.378 seconds later;
 * with no Update of its own, SuryaAnimUpdate must be called repeatedly.
 */
using UnityEngine;

public class SuryaAnimController : MonoBehaviour {
	private Animator suryaAnim;
    public bool shooting;
    float lastHit = 0.0f;
    public bool isShooting = false;

	void Start () {
        suryaAnim = GetComponent<Animator>();
    }

    public void PlayShootAnim(float lastShootTime)
    {
        suryaAnim.SetBool("shoot", true);
        lastHit = lastShootTime;
        isShooting = true;
    }

    public void StopShootAnim()
    {
        suryaAnim.SetBool("shoot", false);
    }

    public void SuryaAnimUpdate()
    {
        float shootWeights = suryaAnim.GetFloat("ShootCurve");

        // Example: a shot at 10.0 s stops after 10.378 s.
        if(Time.time > lastHit + 0.378f)
        {
            isShooting = false;
        }

        if (!isShooting)
        { 
            StopShootAnim();
        }

        // shooting follows the animation's ShootCurve, not the timer.
        if (shootWeights > 0.5f)
        {
            shooting = true;
        }
        else
        {
            shooting = false;
        }

        if (suryaAnim.IsInTransition(0 /*base layer*/))
        {
        }
    }
}
