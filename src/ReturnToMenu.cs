using UnityEngine;

public class ReturnToMenu : MonoBehaviour
{
    public ReturnToMenu()
    {
    }

    private void OnTriggerEnter(Collider other)
	{
		// Any collider entering this trigger reloads the menu scene; the collider is never
		// checked.
		Application.LoadLevel("Scene_0");
	}
}
