/*
 * Any collider entering this trigger loads Scene_0.
 */
using UnityEngine;

public class ReturnToMenu : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
	{
		Application.LoadLevel("Scene_0");
	}
}
