/*
 * okbt calls destroy_successOkFB on the crossAndSoc component of the root /CrossAndSoc object.
 */
using UnityEngine;

public class successWind : MonoBehaviour {

	public void okbt(){
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_successOkFB();
	}

}
