/*
 * Plays the named clip forward on one touch and backward on the next, on this object and up its
 * chain of parents; played records which direction comes next.
 */
using UnityEngine;

public class OBREVIO_PlayAnimation : MonoBehaviour 
{	
	public string anim;
	
	protected bool played = false;
	
	public float ForwardAnimationSpeed = 1.0f;
	public float ReverseAnimationSpeed = -1.0f;
	
	public float fSelectDistance = 10f;
    public bool IsMouseTriggered = true;

    /// <summary>
    /// Climbs the parents recursively and gives every one the same direction; an object already
    /// playing the clip stops the climb at that object.
    /// </summary>
    private void AnimateGameObject(GameObject animateObject, bool reverse)
    {
        if (animateObject == null)
        {
            return;
        }

        if (animateObject.animation != null)
        {
            if (animateObject.animation.IsPlaying(anim))
            {
                return;
            }

            if (reverse)
            {
                foreach (AnimationState animState in animateObject.animation)
                {
                    // Reverse play starts each state at its end and runs it at
                    // ReverseAnimationSpeed, so it winds back toward the start.
                    animState.time = animState.length;
                    animState.speed = ReverseAnimationSpeed;
                }
                animateObject.animation.Play(anim);

                played = false;

            }
            else
            {
                foreach (AnimationState animState in animateObject.animation)
                {
                    animState.speed = ForwardAnimationSpeed;
                }
                animateObject.animation.Play(anim);

                played = true;
            }
        }

        if (animateObject.transform.parent != null)
        {
            AnimateGameObject(animateObject.transform.parent.gameObject, reverse);
        }
    }

    /// <summary>
    /// Unlike TouchEnd, this ignores both distance and IsMouseTriggered.
    /// </summary>
    public void TriggerAnimation()
    {
        AnimateGameObject(gameObject, played);
    }

	public void TouchEnd(float distance)
    {
		if(distance < fSelectDistance && IsMouseTriggered)
        {
            AnimateGameObject(gameObject, played);
		}
	}

}
