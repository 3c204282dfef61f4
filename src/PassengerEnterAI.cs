/*
 * Walks a passenger toward the object tagged targetTagName once the static isBusArrive flag is
 * true, turning smoothly toward it each frame, and hides the passenger when it touches that
 * target.
 */
using UnityEngine;

public class PassengerEnterAI : MonoBehaviour
{

    public float speed;

	public string targetTagName;

	private Transform target;

	private static PassengerEnterAI instance;

	/// <summary>
	/// Shared by every passenger; each Start resets it to false, so it has to be set true after the
	/// passengers have started.
	/// </summary>
	public static bool isBusArrive;

	private Animator m_animatorObj;

    // Use this for initialization
    void Start() 
	{
		instance = this;
        speed = 2.0F;
		target = GameObject.FindGameObjectWithTag (targetTagName).transform;
		isBusArrive = false;

		m_animatorObj = this.transform.GetChild(0).GetComponent<Animator>();
	}

    // Update is called once per frame
    void Update()
    {
		if (isBusArrive) 
		{
			m_animatorObj.SetBool("IsParked", true);

			Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position);
			
			transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation, Time.deltaTime * 6);
			
			transform.Translate(0, 0,Time.deltaTime *speed);

		}
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag == targetTagName)
        {
           // Deactivates the passenger instead of destroying it.
           this.transform.gameObject.SetActive(false);
        }
    }
}
