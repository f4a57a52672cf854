using UnityEngine;

public class stopKubik : MonoBehaviour {

	/// <summary>
	/// End of the dice animation: coreGame, its parent, puts the hint flags.
	/// </summary>
	public void stop() {
		transform.parent.GetComponent<coreGame>().destroyKubik();
	}

}
