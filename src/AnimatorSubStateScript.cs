/*
 * Sets the animator's Attacking and Moving bools to true when the state carrying this behaviour is
 * entered and back to false when it is left. The two public flags choose which bools it drives.
 */
using UnityEngine;

public class AnimatorSubStateScript : StateMachineBehaviour
{
    public bool attack = false;
    public bool movement = false;

    [SerializeField]
    private string Attacking;
    [SerializeField]
    private string Moving;

    public override void OnStateEnter(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack == true)
        {
            anim.SetBool("Attacking", true);
        }
        if (movement == true)
        {
            anim.SetBool("Moving", true);
        }
    }

    /// <summary>
    /// Exit clears only the bools whose flag is set. If both flags are set, both are cleared
    /// together.
    /// </summary>
    public override void OnStateExit(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (attack == true)
        {
            anim.SetBool("Attacking", false);
        }
        if (movement == true)
        {
            anim.SetBool("Moving", false);
        }
    }
}
