/*
 * Moves the player automatically left or right at m_currSpeed, with jumps on the Jump button while
 * the ground probe touches m_groundLayerMask. The player starts stopped, and any key press calls
 * run, which also tells the Start-tagged PlayerStart that the start banner is over. Touching
 * "Danger", or ground overlapping the crush probe, calls PlayerStart.reset(true), which comes back
 * through kill to stop the player, spawn particles and move the player to the start. halt freezes
 * the player at the goal.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]

public class Player : MonoBehaviour {
	
	public float m_maxSpeed=10f;
	public float m_currSpeed=0;
	public float m_jumpForce=700f;
	
	public LayerMask m_groundLayerMask;
	public Transform m_groundCheck;
	public Transform m_crushCheck;
	public GameObject m_deathParticles;
	
	private float m_groundRadius=.2f;
	private float m_crushRadius = .2f;
	private bool m_facingRight = false;
	private Animator m_animator;
	private bool m_grounded = false;
	private bool m_stopped = false;
	private bool m_halt = false;


	// Use this for initialization
	void Start () {
		m_animator = GetComponent<Animator>();
		stop();
	}

	void FixedUpdate()
	{
		if(!m_stopped)
		{
			// check grounded
			m_grounded = Physics2D.OverlapCircle(m_groundCheck.position,m_groundRadius,m_groundLayerMask);
			m_animator.SetBool("grounded",m_grounded);

				if(!m_facingRight)
				{
					// Horizontal velocity is overwritten on every physics step, while vertical
					// velocity is left to physics.
					rigidbody2D.velocity = new Vector2(-m_currSpeed,rigidbody2D.velocity.y);
				}
				else
				{
					rigidbody2D.velocity = new Vector2(m_currSpeed,rigidbody2D.velocity.y);
				}


				m_animator.SetFloat("verticalVelocity",rigidbody2D.velocity.y);

			//check if crushed

			if(Physics2D.OverlapCircle(m_crushCheck.position,m_groundRadius,m_groundLayerMask))
			{
				// Ground overlapping the crush point counts as being crushed, so the level
				// restarts with particles.
				GameObject.FindGameObjectWithTag("Start").GetComponent<PlayerStart>().reset(true);
			}


		}

	}

	void Update () {
		
		if(!m_stopped)
		{

			if(m_grounded && Input.GetButtonDown("Jump"))
			{
				// m_grounded comes from the FixedUpdate probe; clearing it here blocks a second
				// jump before the next probe.
				m_grounded = false;
				rigidbody2D.AddForce(new Vector2(0,m_jumpForce));
				m_animator.SetBool("jump",true);
			}
			else
			{
				m_animator.SetBool("jump",false);
			}
		}
		
		// m_halt is never cleared, so after halt no key restarts the player.
		if(m_stopped && Input.anyKeyDown && !m_halt)
		{
			run ();
		}
	}
	
	private void colorCheck()
	{
		
	}

	public void stop()
	{
		// used at start of level
		m_stopped = true;
		m_currSpeed = 0;
		m_animator.enabled = false;

		m_grounded = true;
	}

	public void halt()
	{
		
		// used at end of level
		m_halt = true;
		m_stopped = true;
		m_currSpeed = 0;
		m_animator.enabled = false;
		
		m_grounded = true;

		// Disabling this component stops both Update and FixedUpdate.
		this.enabled = false;

		BoxCollider2D[] colliders = this.GetComponents<BoxCollider2D>();
		foreach(BoxCollider2D c in colliders)
		{
			c.enabled = false;
		}
	}
	
	public void run(){
		m_stopped= false;
		m_currSpeed = m_maxSpeed;
		m_animator.enabled = true;
		GameObject.FindGameObjectWithTag("Start").GetComponent<PlayerStart>().run();
	}
	
	private void flip(){
		m_facingRight = !m_facingRight;
		
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
	
	void OnTriggerEnter2D( Collider2D other )
	{
		if(other.tag.Equals("Danger"))
		{
			GameObject.FindGameObjectWithTag("Start").GetComponent<PlayerStart>().reset(true);
		}

		// Entering any trigger reverses the direction and zeroes horizontal speed; the next
		// FixedUpdate reapplies m_currSpeed the other way, and flip mirrors the sprite through
		// scale.x.
		flip();
		rigidbody2D.velocity = new Vector2(0,rigidbody2D.velocity.y);
	}
	
	void OnCollisionEnter2D( Collision2D other )
	{
		if(other.collider.tag.Equals("Danger"))
		{
			GameObject.FindGameObjectWithTag("Start").GetComponent<PlayerStart>().reset(true);
		}
	}
	
	public void kill(Vector2 newPos, bool showParticles)
	{
		// stop zeroes m_currSpeed, and the velocity reset below keeps any momentum from carrying
		// to the start point.
		this.stop();
		if(showParticles)
		{
			GameObject particles = (GameObject)Instantiate(m_deathParticles);
			particles.transform.position = transform.position;
			audio.Play();
		}
		transform.position = newPos;
		rigidbody2D.velocity = Vector2.zero;
	}
}
