/*
 * Remembers the last "Passengers"-tagged collider that entered this trigger. GeneratePassenger
 * swaps its PassengerEnterAI for PassengerExitAI and places it here, so a trigger must come first.
 */
using UnityEngine;

public class PassengersControllingScript : MonoBehaviour {

	[HideInInspector]
	public GameObject m_tempPassenger;

	void OnTriggerEnter(Collider other)
	{

		if (other.GetComponent<Collider> ().tag == "Passengers") {
			m_tempPassenger = other.gameObject;
		}

	}

	public void GeneratePassenger ()
	{
		Destroy(m_tempPassenger.GetComponent<PassengerEnterAI>());
		m_tempPassenger.AddComponent<PassengerExitAI>();
		m_tempPassenger.transform.position = transform.position;
		m_tempPassenger.transform.gameObject.SetActive (true);
	}
	

}
