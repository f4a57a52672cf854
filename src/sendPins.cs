using UnityEngine;

/// <summary>
/// The send-pins window: exit closes it through crossAndSoc.
/// </summary>
public class sendPins : MonoBehaviour
{
	public void exit()
	{
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_sendPinsWind();
	}
}
