/*
 * Walks an exiting passenger from its first frame toward the object tagged "Hardle", turning
 * smoothly and moving forward along its own z axis.
 */
using UnityEngine;

public class PassengerExitAI : MonoBehaviour
{

    public float speed;
	public string targetTagName;
	private Transform target ;
	private Animator m_animatorObj;

	 void Awake()
    {
		speed = 1.0F;
		targetTagName = "Hardle";
    }

	// Use this for initialization
	void Start ()
	{
		m_animatorObj = this.transform.GetChild(0).GetComponent<Animator>();
		// Overrides the 1.0 from Awake, so the walk speed is 2.
		speed = 2.0F;
		target = GameObject.FindGameObjectWithTag(targetTagName).transform;
		m_animatorObj.SetBool("IsParked", true);
	}

	// Update is called once per frame
	void Update () 
	{
		
		Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position);

		transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation, Time.deltaTime * 6);

		transform.Translate(0, 0,Time.deltaTime *speed);

        // Runs every frame, but the first call's six-second timer is what removes the object.
        Destroy(this.gameObject, 6);

	}
}
