/*
 * When a collider tagged Player enters this trigger, sets the animator's TriggerAnim bool to true;
 * nothing here sets it back.
 */
using UnityEngine;

public class TriggerAnimation : MonoBehaviour
{
    [SerializeField] private Animator AnimationController;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && AnimationController != null)
        {
            AnimationController.SetBool("TriggerAnim", true);
        }
    }
}
