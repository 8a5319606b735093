/*
 * Moves an animated actor along a facing read from a table and makes it fly off when hit. Start
 * gives each instance its own animation and walking speed. InitPropData rotates the object through
 * SetMoveDirection. OnAnimatorMove then pushes it along its local forward axis only while the
 * player's role is near on z. DisappearWay reports the hit at once and starts a coroutine that
 * throws the object away.
 */
using UnityEngine;
using System.Collections;

[ RequireComponent(typeof(Animator)) ]
public class AnimalControl : MonoBehaviour, IDisappear, IProp
{
	protected Animator animator;
	public MoveDirection currentMoveDir;
    public ACTOR_TYPE m_ActorType;
	public float fAnimalSpeed = 2.0f;
	/// <summary>
	/// Always forward, but Translate works in local space, so the walk follows the rotation set by
	/// SetMoveDirection.
	/// </summary>
	Vector3 DirectionVec = Vector3.forward;
	public float fViewDistance = 38f;
    public float AnimationSpeed = 1.0f;

    public MoveDirection CurrentMoveDir
    {
        get
        {
            return currentMoveDir;
        }
    }
	void Start ()
	{
        animator = GetComponent<Animator>();
		// With the default AnimationSpeed of 1 the animator speed lands between 0 and 1.
		animator.speed = Random.Range( AnimationSpeed - 1f, AnimationSpeed );
		// Start overwrites the set value: the default 2.0 becomes anything from 1.5 to 2.5.
		fAnimalSpeed = Random.Range( fAnimalSpeed - 0.5f, fAnimalSpeed + 0.5f );
    }

    public void InitPropData(int propID)
    {
        var animalPostion = JaldeLio.Table.TableManager.GetPropsPostionConfigByID(propID);
        SetMoveDirection(animalPostion.ProOrientation);
    }

    public void SetMoveDirection(int DirectionID)
    {
        // FORWARD keeps whatever rotation the object already has, and ids outside the enum leave
        // it unrotated.
        this.currentMoveDir = (MoveDirection)DirectionID;
        switch (currentMoveDir)
		{
		case MoveDirection.FORWARD:
			break;
		case MoveDirection.BACK:
			transform.localRotation = Quaternion.AngleAxis( 180, Vector3.up );
			break;
		case MoveDirection.LEFT:
			transform.localRotation = Quaternion.AngleAxis( 90, Vector3.up );
			break;
		case MoveDirection.RIGHT:
			transform.localRotation = Quaternion.AngleAxis( -90, Vector3.up );
			break;
		}
    }

	void OnAnimatorMove ()
	{
		if( animator && PlayerCore.Role != null )
		{
			// Only the z gap is compared, so sideways distance never stops the walk.
			if( Mathf.Abs( PlayerCore.Role.transform.position.z - transform.position.z ) < fViewDistance )
			{
				// The animator's MoveSpeed value scales the step, so an animation state can halt
				// movement by setting it to 0.
				transform.Translate( DirectionVec * fAnimalSpeed * animator.GetFloat( "MoveSpeed" ) * Time.deltaTime );
			}
		}
	}

	public void DisappearWay ( Vector3 direction )
	{
		int flyDir = Random.Range( 0, 2 );
		// The integer Random.Range excludes 2, so x is -0.25 or 0.25 and the actor drifts left or
		// right.
		Vector3 FlyVec = new Vector3( flyDir * 0.5f - 0.25f, 0.2f, direction.z );
        StartCoroutine( FlyAway( FlyVec ) );
		PlayerCore.Instance.OnHitActor( ( int )m_ActorType );
	}

	IEnumerator FlyAway ( Vector3 direction )
	{
		// The wait is far below a frame, so each step takes at least one frame and the flight is
		// frame-based: 400 steps at 0.2 rise 80 units.
		for( int i = 0; i != 400; i++ )
		{
			transform.position += direction;
			if( direction.x > 0 )
			{
				transform.Rotate( new Vector3( -1f, 0, -0.5f ), 20, Space.Self );
			}
			else
			{
				transform.Rotate( new Vector3( -1f, 0, 0.5f ), 20, Space.Self );
			}
			yield return new WaitForSeconds( 0.001f );
		}
	}
}
