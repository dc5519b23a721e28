/*
 * Plays the "Picked" animation on an Animator taken from a linked object if one is assigned, else
 * from this object.
 */
using UnityEngine;

public class StageItem : MonoBehaviour {
    /// <summary>
    /// Hashed once and shared by all instances.
    /// </summary>
    private static readonly int picked = Animator.StringToHash("Picked");
    
    [SerializeField] private GameObject animatorObject;

    private Animator animator;

    void Awake() {
        if (animatorObject != null) {
            this.animator = this.animatorObject.GetComponent<Animator>();
        } else {
            this.animator = GetComponent<Animator>();    
        }
    }

    public void Pick() {
        animator.Play(picked);
    }
}
