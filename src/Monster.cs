/*
 * Plays a monster's animations through Animator triggers and runs a damped spring that knocks the
 * monster away and back to its resting spot. Awake uses the Animator on animatorObject if one is
 * assigned, and otherwise the one on this object. Start stores the resting position in
 * impulsParent. A caller starts the motion by giving impulse a nonzero velocity. Update then moves
 * the transform, pulls it toward impulsParent and decays impulse until both are small, and then
 * snaps the monster back to rest. Attack mirrors localScale.x for leftward directions so the
 * right-facing clips also serve the left side.
 */
using UnityEngine;

public class Monster : MonoBehaviour {


    [SerializeField]
    GameObject animatorObject;
    Animator animator;

    /// <summary>
    /// A zero value means at rest: Update does nothing until a caller sets a nonzero velocity.
    /// </summary>
    public Vector3 impulse = Vector3.zero;
    /// <summary>
    /// This is the spring's anchor. It is captured once in Start, so moving the object later
    /// without updating this field makes the next impulse pull it back here.
    /// </summary>
    public Vector3 impulsParent = Vector3.zero;

    /// <summary>
    /// Only the sign of x differs between the two scales. Attack overwrites localScale with one of
    /// them, so any other scale set on this object is lost.
    /// </summary>
    private static Vector3 faceToRight = new Vector3(1.0f, 1.0f, 1.0f);
    private static Vector3 faceToLeft = new Vector3(-1.0f, 1.0f, 1.0f);

    // Use this for initialization
    void Awake ()
	{
        if (animatorObject != null)
        {
            animator = animatorObject.GetComponent<Animator>();
        }
        else
        {
            animator = this.GetComponent<Animator>();
        }

    }

	// Use this for initialization
	void Start () {
		impulsParent = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (impulse != Vector3.zero) {
			this.transform.position += impulse * Time.deltaTime;

			// Each frame the monster also moves a deltaTime fraction of its remaining offset
			// toward the anchor.
			this.transform.position += ( impulsParent - transform.position ) * Time.deltaTime;

			impulse -= impulse*Time.deltaTime;
			// The full displacement is subtracted without deltaTime scaling, which acts as a stiff
			// spring force.
			impulse -= this.transform.position - impulsParent;
			// This is frame-rate-dependent damping. At 60 fps (deltaTime ≈ 0.0167) the factor is
			// about 0.9, so the velocity loses about 10% per frame.
			impulse *= ( 1-6*Time.deltaTime );
			// At 60 fps the motion stops once the monster is within about 0.033 units of the
			// anchor and slower than 2. It then snaps exactly onto the anchor so no small drift
			// remains.
			if ((this.transform.position - impulsParent).magnitude < 2.00f * Time.deltaTime &&
			    impulse.magnitude < 2.00f) {
				impulse = Vector3.zero;
				this.transform.position = impulsParent;

			}
		}
	}

    public void StartIdle()
    {
        animator.SetTrigger("startIdle");
    }

    public void StartDrag()
    {
        animator.SetTrigger("startDrag");
    }

    public void EndDrag()
    {
        animator.SetTrigger("endDrag");
    }

    public void Dead()
    {
        animator.SetTrigger("dead");
    }

    public void Plus()
    {
        animator.SetTrigger("plus");
    }

    public void StartFloat()
    {
        animator.SetTrigger("startFloat");
    }
	public void Floating()
	{
		// Animator parameter names are case-sensitive, so this trigger must be named "Floating"
		// with a capital F in the controller.
		animator.SetTrigger("Floating");
	}

    public void EndFloat()
    {
        animator.SetTrigger("endFloat");
    }

    public void Put()
    {
        animator.SetTrigger("put");
    }

    public void Win()
    {
        animator.SetTrigger("win");
    }

    public void Attack( GridPos.Direction direction )
    {
        // Left directions reuse the right clips with a mirrored scale. VerticalUp and VerticalDown
        // both fire "attackUp" and leave the scale unchanged. A direction not listed here does
        // nothing.
        if( direction == GridPos.Direction.HorizontalRight )
        {
            this.transform.localScale = faceToRight;
            animator.SetTrigger( "attackRight" );
        }
        else if( direction == GridPos.Direction.HorizontalLeft )
        {
            this.transform.localScale = faceToLeft;
            animator.SetTrigger("attackRight");
        }
        else if( direction == GridPos.Direction.VerticalUp )
        {
            animator.SetTrigger("attackUp");
        }
        else if( direction == GridPos.Direction.VerticalDown )
        {
            animator.SetTrigger("attackUp");
        }
        else if( direction == GridPos.Direction.DiagonalRightUp )
        {
            this.transform.localScale = faceToRight;
            animator.SetTrigger("attackRightUp");
        }
        else if( direction == GridPos.Direction.DiagonalLeftUp )
        {
            this.transform.localScale = faceToLeft;
            animator.SetTrigger("attackRightUp");
        }
        else if( direction == GridPos.Direction.DiagonalRightDown )
        {
            this.transform.localScale = faceToRight;
            animator.SetTrigger( "attackRightDown" );
        }
        else if( direction == GridPos.Direction.DiagonalLeftDown )
        {
            this.transform.localScale = faceToLeft;
            animator.SetTrigger("attackRightDown");
        }
    }
}
