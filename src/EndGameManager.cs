/*
 * Ending the game shows this object's canvas group by setting its alpha to 1.
 */
using UnityEngine;

public class EndGameManager : MonoBehaviour
{
	public void EndGame ()
	{
		GetComponent<CanvasGroup> ().alpha = 1f;
	}
}
