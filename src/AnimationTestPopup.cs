/*
 * Test popup that drives an Animator's "Show" bool from the up and down arrow keys. Its close
 * button hides it and closes it through the scene manager one second later.
 */
using System.Collections;
using UnityEngine;

public class AnimationTestPopup : SSController {
    [SerializeField] private Animator animator;

    void Update() {
        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            animator.SetBool("Show", true);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow)) {
            animator.SetBool("Show", false);
        }
    }

    public override void Awake() {
        base.Awake();
    }

    /// <summary>
    /// The override is empty, so the base Start does not run for this popup.
    /// </summary>
    public override void Start() {
    }

    public override void OnSet(object data) {
    }

    public override void OnStartWithoutSceneManager() {
    }
    
    public void OnCloseButtonPressed() {
        animator.SetBool("Show", false);
        StartCoroutine (CloseDelay());
    }
    IEnumerator CloseDelay() {
        yield return new WaitForSeconds (1f);
        SSSceneManager.Instance.Close(false, null);
    }
}
