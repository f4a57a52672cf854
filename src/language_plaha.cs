/*
 * Receives toggle clicks through click, which does nothing.
 */
using UnityEngine;

public class language_plaha : MonoBehaviour
{
	public language_plaha()
	{
	}

	private void click(tk2dUIToggleControl ui)
	{
	}
}
